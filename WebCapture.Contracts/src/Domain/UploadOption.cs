/*
 * Pairs an upload option's id with its display name.
 */
namespace WebCapture.Contracts.Domain
{
   using System;

   public class UploadOption
   {
      public Guid Id { get; set; }
      public String Name { get; set; }
   }
}

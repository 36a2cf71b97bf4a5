/*
 * Pairs an optional content type id with a flag for whether removal is required.
 */
namespace WebCapture.Contracts
{
   using System;

   public class SeparationAction
   {
      public Guid? ContentTypeId { get; set; }
      public bool RequiresRemoval { get; set; }
   }
}

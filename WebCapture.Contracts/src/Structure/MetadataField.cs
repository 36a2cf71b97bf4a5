/*
 * Represents one metadata entry: an internal name, a display name, a value, a type and a
 * reserved-word flag. It can be copied with Clone and compared with Equals.
 */
namespace WebCapture.Contracts.Structure
{
   using System;

   public class MetadataField : IEquatable<MetadataField>
   {
      public string InternalName { get; set; }
      public string Name { get; set; }

      public string Value { get; set; }

      public string Type {  get; set;  }
      

      public bool IsReservedWord { get; set; }

      public MetadataField()
      {
         
      }

      /// <summary>
      /// This overload leaves Name and Type null; isReservedWord defaults to false.
      /// </summary>
      public MetadataField(string internalName, string value, bool isReservedWord = false)
      {
         this.InternalName = internalName;
         this.Value = value;
         this.IsReservedWord = isReservedWord;
      }

      public MetadataField(string internalName,string name, string value, string type, bool isReservedWord = false)
      {
         this.InternalName = internalName;
         this.Name = name;
         this.Value = value;
         this.Type = type;
         this.IsReservedWord = isReservedWord;
      }

      /// <summary>
      /// All members are strings or a bool, so copying them gives an independent field.
      /// </summary>
      public MetadataField Clone()
      {
         return new MetadataField
                   {
                      InternalName = this.InternalName,
                      IsReservedWord = this.IsReservedWord,
                      Name = this.Name,
                      Type = this.Type,
                      Value = this.Value
                   };
      }

      /// <summary>
      /// Compares only InternalName and Value with case-sensitive ordinal string equality and
      /// ignores Name, Type and IsReservedWord. For example, ("title", "A") equals ("title", "A")
      /// even with different Names, but not ("Title", "A").
      /// </summary>
      public bool Equals(MetadataField other)
      {
         if (other == null)
            return false;

         return this.InternalName == other.InternalName &&
                this.Value == other.Value;
      }
   }
}

/*
 * Wraps a MetadataField with a Locked flag and can make a deep copy of the pair.
 */
namespace WebCapture.Contracts
{
   using WebCapture.Contracts.Structure;

   public class PopulationMetadataField
   {
      public MetadataField MetadataField { set; get; }
      public bool Locked { set; get; }

      /// <summary>
      /// Leaves MetadataField null and Locked false.
      /// </summary>
      public PopulationMetadataField() { }

      public PopulationMetadataField(MetadataField metadataField, bool locked)
      {
         this.MetadataField = metadataField;
         this.Locked = locked;
      }

      /// <summary>
      /// Clones the inner field too, so edits to the copy never reach the original. If
      /// MetadataField is null, the Clone call throws NullReferenceException.
      /// </summary>
      public PopulationMetadataField Clone()
      {
         return new PopulationMetadataField
         {
            MetadataField = this.MetadataField.Clone(),
            Locked = this.Locked
         };
      }
   }
}

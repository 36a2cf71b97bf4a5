/*
 * Bundles the inputs of an import: the batch name, optional document and image ids, the barcode,
 * separation, population and page-removal settings to apply, the user and the source file name.
 * Unlike the other command classes here, it implements no ICommand and has no Command property.
 * Any routing that relies on a Command value therefore has none to read from this type.
 */
namespace WebCapture.Contracts.Commands
{
   using System;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile.Separation;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile.Population;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile.PageRemoval;

   public class ImportCommand
   {
      public string BatchName { set; get; }
      public Guid? DocumentId { set; get; }
      public Guid? ImageId { set; get; }
      public BarcodeDetectionConfigurations BarcodeDetectionConfigurations { set; get; }
      public SeparationSettings SeparationSettings { set; get; }
      public PopulationSettings PopulationSettings { set; get; }
      public PageRemovalSettings PageRemovalSettings { set; get; }
      public string User { set; get; }
      public string OriginalFileName { set; get; }

      public Guid InstanceId { set; get; }
   }
}

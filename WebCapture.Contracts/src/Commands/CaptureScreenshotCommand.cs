/*
 * Carries the inputs for a screenshot capture request. Command starts as CaptureScreenShotCommand,
 * so a new instance already names its kind; DocumentId and ImageId are nullable and may stay
 * unset.
 */
namespace WebCapture.Contracts.Commands
{
   using System;
   using EVVIVO.ScanHost.Contracts.Configuration.Profile;

   public class CaptureScreenshotCommand : ICommand
   {
      public Guid InstanceId { set; get; }
      public int HandleInt32 { set; get; }
      public CompressionSettings CompressionSettings { get; set; }
      public string BatchName { set; get; }
      public Guid? DocumentId { set; get; }
      public Guid? ImageId { set; get; }
      public string User { set; get; }

      public WebCaptureCommand Command { set; get; } = WebCaptureCommand.CaptureScreenShotCommand;
   }
}

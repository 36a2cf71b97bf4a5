/*
 * Channel to the host for sending events and images. SendImage tags an image with its quality,
 * batch, document, page order and instance, and CloseStream defaults to true.
 */
using System;
using WebCapture.Contracts.Events;
using WebCapture.Contracts.Image;

namespace WebCapture.Contracts
{
    public interface IHostCommunication
    {
        void Start();
        void SendEvent(IEvent ev, Guid instanceId);
        void SendImage(IImage img, ImageTransmittedQuality qual, string BatchName, Guid documentId, uint pageOrder, Guid instanceId, bool CloseStream = true);
    }
}

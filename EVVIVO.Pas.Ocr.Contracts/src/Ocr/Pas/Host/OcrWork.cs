using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace EVVIVO.Ocr.Pas.Host
{
    public class OcrWork
	{
		public const String OCR_WORK_PIPE_NAME = "OcrWorkPipe";

		//default JSON serialiser can't handle images so we need to manage the serialisation ourselves
		[JsonIgnore]
		public Image Image;

        //field to store byte array so we can serialise
        [JsonProperty]
		private byte[] _image;

		//used to match requests with responses
		public Guid Guid;

		//an indication of whether a process has "checked out" this job - e.g. decided to attempt the expensive OCR operation
		//we use this to help make better decisions when there are peaks in demand.
		public bool CheckedOut;
        

        public OcrWork(Image image)
        {
            Image = image;
			Guid = Guid.NewGuid();
        }


        #region Image conversion

        [OnSerializing]
        internal void OnSerializingMethod(StreamingContext context)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                this.Image.Save(ms, ImageFormat.Tiff);
                _image = ms.ToArray();
            }
        }

        [OnSerialized]
        internal void OnSerializedMethod(StreamingContext context)
        {
            _image = null;
        }

        [OnDeserialized]
        internal void OnDeserializedMethod(StreamingContext context)
        {
            //the stream must stay open for the lifetime of the image, as GDI+ reads from it lazily
            MemoryStream ms = new MemoryStream();
            ms.Write(_image, 0, _image.Length);
            ms.Position = 0;
            this.Image = Image.FromStream(ms);
            _image = null;
        }

        #endregion
    }
}

/*
 * Pairs a message's source stream with its metadata. The constructor stores both as given, and
 * either can be replaced later through the setters.
 */
namespace EVVIVO.FileConvert.AsposeFileConvert.LegacyMessage
{
	using System.IO;
	using FileConvert.Contracts;

	public class LMFileContainer : IFileContainer
	{
		public ImageConvert.Contracts.IFileMetadata FileMetadata { get; set; }

		public Stream ContainerStream { get; set; }

		public LMFileContainer(Stream stream, ImageConvert.Contracts.IFileMetadata metadata)
		{
			this.ContainerStream = stream;
			FileMetadata = metadata;
		}
	}
}

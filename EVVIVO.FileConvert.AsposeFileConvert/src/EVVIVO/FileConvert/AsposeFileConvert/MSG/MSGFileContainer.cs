/*
 * Pairs a message's source stream with its metadata. The constructor stores both as given, and the
 * setters can replace either.
 */
namespace EVVIVO.FileConvert.AsposeFileConvert.MSG
{
	using System.IO;
	using EVVIVO.FileConvert.Contracts;

	public class MSGFileContainer : IFileContainer
	{
		public ImageConvert.Contracts.IFileMetadata FileMetadata { get; set; }

		public Stream ContainerStream { get; set; }

		public MSGFileContainer(Stream stream, ImageConvert.Contracts.IFileMetadata metadata)
		{
			this.ContainerStream = stream;
			FileMetadata = metadata;
		}
	}
}

/*
 * Manages the files attached to a page: adding one from a path or a stream into the page's
 * document cache, listing, removing, copying to another page, reading, and editing with optional
 * versioning. Add, Copy and Edit write file contents to disk through the retrying FileSystem
 * helpers before the page's in-memory PageFiles collection is changed. Add, Remove, Copy and
 * versioned Edit record the affected path in the page's "System" metadata through AddFileToList,
 * which also sets the "Flush_Version_If_Increment" flag. Add, Remove and Copy first reject
 * read-only pages, and Add and Edit mark Raw files with a "DocumentChanged" metadata entry.
 */
using System;
using System.IO;
using System.Linq;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using AlphaFS = Alphaleonis.Win32.Filesystem;
using ApiReturn = ApiGenerator.Contracts.Objects.ApiReturn;
using Capture.Core.Data.Api.WorkItems;
using Capture.Core.Data.Configuration;
using Capture.Core.Data.Contracts.WorkItems;
using Capture.Core.Utility;
using Cluster = Capture.Core.Data.Configuration.Cluster;
using ICluster = Capture.Core.Data.Contracts.Configuration.ICluster;
using ApiReturnTypedParameter = ApiGenerator.Contracts.Objects.ApiReturn<Capture.Core.Data.Api.WorkItems.PageFile>;
using ApiReturnTypedArrayParameter = ApiGenerator.Contracts.Objects.ApiReturn<Capture.Core.Data.Api.WorkItems.PageFile[]>;
using ApiReturnStream = ApiGenerator.Contracts.Objects.ApiReturn<System.IO.Stream>;

namespace Capture.Core.Data.WorkItems
{
	
	[GenerateApi(new[] { ApiTarget.CSharp, ApiTarget.PowerShell })]
	 public class PageFileLogic
	{

		// Appends one entry to a semicolon-separated list kept in the page's "System" metadata
		// under innerKey, then writes it back. For example, a stored "a;b" plus "c" becomes
		// "a;b;c".
		private static void AddFileToList(ICluster cluster, Api.WorkItems.Page page, string innerKey, string stringToAdd)
		{
			var temp = PageMetadataLogic.Get((Cluster)cluster, page, "System", innerKey).Payload;

			// An empty metadata result is treated as an empty list instead of being indexed.
			string files = temp.Count <= 0 ? "" : temp["System"][innerKey];
			var fileList = files.Split(';').ToList();
			fileList.Add(stringToAdd);
			var separator = ";";
			// Splitting "" yields one empty element, and doubled separators yield more, so blank
			// entries are dropped. An empty list plus "c" gives just "c".
			var joinedFiles = string.Join(separator, fileList.Where(v => !string.IsNullOrWhiteSpace(v)));

			PageMetadataLogic.Set((Cluster)cluster, page, "System", innerKey, joinedFiles);
			// The flag is set on every call, so any recorded add or removal marks the page,
			// whatever the list held before.
			PageMetadataLogic.Set((Cluster)cluster, page, "System", "Flush_Version_If_Increment", "true");
		}


		// Stores a new file for the page, from fileLocation or from pageStream, under the page's
		// new document cache path, and returns its PageFile description.
		[ApiMethod(Verb = "Add", Noun = "PageFile")]
		public static ApiReturnTypedParameter Add([SessionInject] ApiParameter<ICluster> cluster,
			[Required][Pipeline] ApiParameter<Api.WorkItems.Page> page,
			ApiParameter<PageFileType> pageFileType,
			[ParamSet("ByStream")] ApiParameter<string> @extension,
			[ParamSet("ByPath")] ApiParameter<string> fileLocation = null,
			ApiParameter<Guid?> specifiedGuid = null,
			[ParamSet("ByStream")] ApiParameter<Stream> pageStream = null)
		{
			var result = new ApiReturnTypedParameter();
			var clusterPtr = cluster.GetApiParameterValue(null);
			var pagePtr = page.GetApiParameterValue(null);
			// With no type given, the file is treated as an Image.
			var pageFileTypePtr = pageFileType.GetApiParameterValue(PageFileType.Image);
			var extensionPtr = @extension.GetApiParameterValue(null);
			var fileLocationPtr = fileLocation.GetApiParameterValue(null);
			// A fresh GUID is used when none is supplied. It becomes the file's Id and the name of
			// its own cache subdirectory.
			var specifiedGuidPtr = specifiedGuid.GetApiParameterValue(Guid.NewGuid());
			var pageStreamPtr = pageStream.GetApiParameterValue(null);
						
            Logic.ThrowIfReadonly(pagePtr._readOnly);

		    // The name is always version 1. For page Id 42 and type Image it is "42_Image-1".
		    var docId = $"{pagePtr.Id}_{pageFileTypePtr}-{"1"}";


            var value = new Api.WorkItems.PageFile {PageId = pagePtr.Id, Id = specifiedGuidPtr.Value, Version = 1};
            String fullPageFilePath = null;

			// The path branch runs only when no stream value was passed and a location is present.
			// If a stream is supplied, it wins even when a location is given too.
			if ((pageStream == null || pageStream.HasValue == false) && string.IsNullOrEmpty(fileLocationPtr) == false)
			{
			    var fileinfo = FileSystem.FileInfoRetry(fileLocationPtr);
			    fullPageFilePath = Path.Combine(CachePathLogic.GetNewDocumentCachePath(pagePtr.CachePath), value.Id.ToString(), docId + fileinfo.Extension);

				value.Extension = fileinfo.Extension;
			    value.FileName = docId;
				value.FileSize = fileinfo.Length;
				value.Location = Path.GetDirectoryName(fullPageFilePath);
			    value.Type = pageFileTypePtr;

				FileSystem.CreateDirectoryRetry(Path.GetDirectoryName(fullPageFilePath));
				// CopyFileRetry reports failure by returning false, which is turned into an
				// exception here so nothing further is recorded.
				if (!FileSystem.CopyFileRetry(fileLocationPtr, fullPageFilePath))
				{
					throw new Exception($"Exception copying file {fileLocation} to {fullPageFilePath}");
				}
			}
			else if (pageStream != null && pageStream.HasValue && pageStreamPtr.Length > 0)
			{
				// Every dot is stripped before one leading dot is added, so "png" and ".png" both
				// become ".png".
				extensionPtr = "." + extensionPtr.Replace(".", "");

				fullPageFilePath = Path.Combine(CachePathLogic.GetNewDocumentCachePath(pagePtr.CachePath), value.Id.ToString(), docId + extensionPtr);

				value.Extension = extensionPtr;
                value.FileName = docId;
				value.FileSize = pageStreamPtr.Length;
				value.Location = Path.GetDirectoryName(fullPageFilePath);
			    value.Type = pageFileTypePtr;
				
				FileSystem.CreateDirectoryRetry(Path.GetDirectoryName(fullPageFilePath));
				FileSystem.FileWriteAllBytesRetry(fullPageFilePath, pageStreamPtr);
			}
			else
			{
			    // A passed but empty or zero-length stream gets the first message. No stream and
			    // no location gets the second.
			    throw new Exception(pageStream != null ? "PageStream does not contain data." : "File data missing. Specify either a FileLocation or a PageStream");
			}

		    // Raw files carry a DocumentChanged flag in their own metadata.
		    if (value.Type == PageFileType.Raw)
		    {
		        PageFileMetadataLogic.Set(cluster, new ApiParameter<Api.WorkItems.PageFile>(value), new ApiParameter<string>("System"), new ApiParameter<string>("DocumentChanged"), new ApiParameter<string>(true.ToString()));
		    }

            string temp = "PageFilesAddedThisVersion";
			AddFileToList(clusterPtr, pagePtr, temp, Path.Combine(value.Location, value.FileName + value.Extension));

			// The file joins the page's collection only after the copy or write and the metadata
			// update succeed, so an exception above leaves the collection unchanged.
			pagePtr.PageFiles.Add(value);
			
			result.Payload = value;
			return result;
		}

		// Returns the page's files, filtered by Id and by type when either is given.
		[ApiMethod(Verb = "Get", Noun = "PageFile")]
		public static ApiReturnTypedArrayParameter Get([SessionInject] ApiParameter<ICluster> cluster,
			[Required][Pipeline] ApiParameter<Api.WorkItems.Page> page,
			ApiParameter<Guid> pageFileId = null,
			ApiParameter<PageFileType?> pageFileType = null)
		{
			var result = new ApiReturnTypedArrayParameter();
			var pagePtr = page.GetApiParameterValue(null);
			var pageFileIdPtr = pageFileId.GetApiParameterValue(Guid.Empty);
			var pageFileTypePtr = pageFileType.GetApiParameterValue();
			
			var value = pagePtr.PageFiles.Where(p =>
				{
					// Guid.Empty matches any Id and a null type matches any type. With both
					// omitted, every file is returned.
					if (pageFileIdPtr == Guid.Empty || p.Id == pageFileIdPtr)
					{
						return pageFileTypePtr.HasValue ? p.Type == pageFileTypePtr : true;
					}
					return false;
				}).ToArray();

			result.Payload = value;

			return result;
		}
		
		// Records the file's path in the page's removed-files list, then drops the entry with the
		// same Id from the page's collection. The file on disk is not touched here.
		[ApiMethod(Verb = "Remove", Noun = "PageFile")]
		public static ApiReturn Remove([SessionInject] ApiParameter<ICluster> cluster,
			[Required][Pipeline] ApiParameter<Api.WorkItems.Page> page,
			ApiParameter<Api.WorkItems.PageFile> pageFile)
		{
			var result = new ApiReturn();
			var clusterPtr = cluster.GetApiParameterValue(null);
			var pagePtr = page.GetApiParameterValue(null);
			var pageFilePtr = pageFile.GetApiParameterValue(null);

			Logic.ThrowIfReadonly(pagePtr._readOnly);

		    string temp = "PageFilesRemovedThisVersion";
		    AddFileToList(clusterPtr, pagePtr, temp, Path.Combine(pageFilePtr.Location, pageFilePtr.FileName + pageFilePtr.Extension));

			pagePtr.PageFiles.Remove(pagePtr.PageFiles.FirstOrDefault(p => p.Id == pageFilePtr.Id));

            return result;
		}


		// Duplicates an existing page file onto pageTo as version 1, with a new Id and its own
		// cache subdirectory. Returns the target page.
		[ApiMethod(Verb = "Copy", Noun = "PageFile")]
	    public static ApiGenerator.Contracts.Objects.ApiReturn<Api.WorkItems.Page> Copy([SessionInject] ApiParameter<ICluster> cluster,
	        [Required] [Pipeline] ApiParameter<Api.WorkItems.Page> pageTo,
	        ApiParameter<Api.WorkItems.PageFile> pageFile,
	        ApiParameter<Guid?> specifiedId = null,
	        ApiParameter<int?> index = null)
	    {
            var result = new ApiGenerator.Contracts.Objects.ApiReturn<Api.WorkItems.Page>();
            var clusterPtr = cluster.GetApiParameterValue();
	        var pageToPtr = pageTo.GetApiParameterValue();
	        var pageFilePtr = pageFile.GetApiParameterValue();
	        var specifiedIdPtr = specifiedId.GetApiParameterValue();
	        var indexPtr = index.GetApiParameterValue();

	        Logic.ThrowIfReadonly(pageToPtr._readOnly);

	        Api.WorkItems.PageFile page;
	        // The new entry is built from the source file and keeps its Type and Extension, but
	        // its Id is either the one supplied or a fresh GUID.
	        if(specifiedIdPtr != null)            
                page = new Api.WorkItems.PageFile(pageFilePtr){ Id = (Guid)specifiedIdPtr }; 
	        else
	            page = new Api.WorkItems.PageFile(pageFilePtr){ Id = Guid.NewGuid() }; 

	        page.PageId = pageToPtr.Id;
	        page.Version = 1;

	        // Same naming scheme as Add, but based on the new file Id rather than a page Id.
	        var newFileName = $"{page.Id}_{page.Type.ToString()}-{"1"}";
	        page.FileName = newFileName;

	        var newFileLocation = Path.Combine(CachePathLogic.GetNewDocumentCachePath(pageToPtr.CachePath), page.Id.ToString(), newFileName + page.Extension);
	        page.Location = Path.GetDirectoryName(newFileLocation);

	        //Copy file to new location
	        try
	        {
	            // Unlike Add, copy failures are logged and returned as an error in the result
	            // instead of being thrown. Nothing is recorded or added to the page in that case.
	            FileSystem.CreateDirectoryRetry(Path.GetDirectoryName(page.FullPath()));
                if (!FileSystem.CopyFileRetry(pageFilePtr.FullPath(), page.FullPath()))
                {
                    throw new Exception($"Exception copying file {pageFilePtr.FullPath()} to {page.FullPath()}");
                }
	        }
	        catch (Exception ex)
	        {
                ((Cluster)clusterPtr).LogException(ex);
                result.AddError(ex);
                return result;
	        }

            string temp = "PageFilesAddedThisVersion";
	        AddFileToList(clusterPtr, pageToPtr, temp, Path.Combine(page.Location, page.FileName + page.Extension));

	        // A null or negative index appends. A value of zero or more inserts at that position.
	        if((((int?)indexPtr) ?? -1) > -1)
	        {
                pageToPtr.PageFiles.Insert((int)indexPtr, page);
            }
	        else
	            pageToPtr.PageFiles.Add(page);

	        result.Payload = pageToPtr;

	        return result;
	    }

        // Opens the file at FullPath for reading. FileStream hands back the open handle for the
        // caller to dispose. MemoryStream loads the file into a buffer and closes the handle.
        [ApiMethod(Verb = "Read", Noun = "PageFile")]
        public static ApiReturnStream Read([SessionInject] ApiParameter<ICluster> cluster,
            [Required][Pipeline] ApiParameter<Api.WorkItems.PageFile> pageFile,
            ApiParameter<StreamType> streamType
            )
        {
            var result = new ApiReturnStream();
            var pageFilePtr = pageFile.GetApiParameterValue();
            // Without a stream type, FileStream is used. Any other value leaves the payload null,
            // but the file is still opened.
            var streamTypePtr = streamType.GetApiParameterValue(StreamType.FileStream);

            Stream stream = null;

            var streamToRead = FileSystem.OpenFileStreamRetry(pageFilePtr.FullPath(), FileMode.Open, FileAccess.Read);

            if (streamTypePtr == StreamType.FileStream)
                stream = streamToRead;
            else if (streamTypePtr == StreamType.MemoryStream)
            {
                var buffer = new byte[streamToRead.Length];
                streamToRead.Read(buffer, 0, (int)streamToRead.Length);
                stream = new MemoryStream(buffer);

                streamToRead.Dispose();
            }

            result.Payload = stream;

            return result;
        }


        // Optionally creates a new version of an existing page file, optionally writes new
        // content, and optionally returns a stream over the result.
        [ApiMethod(Verb = "Edit", Noun = "PageFile")]
        public static ApiReturnStream Edit([SessionInject] ApiParameter<ICluster> cluster,
            [Required][Pipeline] ApiParameter<Api.WorkItems.Page> page,
            [Required][Pipeline] ApiParameter<Api.WorkItems.PageFile> pageFile,
            ApiParameter<StreamType?> streamType,
            ApiParameter<bool> noVersioning = null,
            ApiParameter<Stream> pageStream = null
            )
        {
            var result = new ApiReturnStream();
            var clusterPtr = cluster.GetApiParameterValue();
            var pagePtr = page.GetApiParameterValue();
            var pageFilePtr = pageFile.GetApiParameterValue();
            var streamTypePtr = streamType.GetApiParameterValue();
            var noVersioningPtr = noVersioning.GetApiParameterValue(false);

            Stream pageStreamPtr = pageStream.GetApiParameterValue();

            Stream resultStream = null;
            // The path is captured before any renaming, so it still points at the previous
            // version's file when copying.
            var fileName = pageFilePtr.FullPath();

            if (!noVersioningPtr)
            {
                // Versioning bumps the version and picks a new GUID-based name in the same
                // Location. For example, version 1 becomes 2 with a name like "<new
                // guid>_Image-2".
                pageFilePtr.Version++;
                pageFilePtr.FileName = $"{Guid.NewGuid()}_{pageFilePtr.Type}-{pageFilePtr.Version}";
                // Without new content, the previous file is copied to the new name so the new
                // version starts as an exact copy. With a stream, the write below supplies the
                // content instead.
                if (pageStreamPtr == null)
                {
                    FileSystem.CopyFileRetry(fileName, pageFilePtr.FullPath());
                }
                string temp = "PageFilesAddedThisVersion";
                AddFileToList(clusterPtr, pagePtr, temp, pageFilePtr.FullPath());
            }

            // Raw files are flagged as changed whether or not a new version was made.
            if (pageFilePtr.Type == PageFileType.Raw)
            {
                PageFileMetadataLogic.Set(cluster, new ApiParameter<Api.WorkItems.PageFile>(pageFilePtr), new ApiParameter<string>("System"), new ApiParameter<string>("DocumentChanged"), new ApiParameter<string>(true.ToString()));
            }

            // With noVersioning set, this overwrites the current file in place. Otherwise it fills
            // the newly named file.
            if (pageStreamPtr != null)
            {
                FileSystem.CreateDirectoryRetry(Path.GetDirectoryName(pageFilePtr.FullPath()));
                FileSystem.FileWriteAllBytesRetry(pageFilePtr.FullPath(), pageStreamPtr);
            }

            // A null stream type returns a null payload. Otherwise the file is opened for read and
            // write, so a FileStream payload can modify it directly.
            if (streamTypePtr != null)
            {
                var resultStreamToAccess = FileSystem.OpenFileStreamRetry(pageFilePtr.FullPath(), FileMode.Open, FileAccess.ReadWrite);
                if(streamTypePtr == StreamType.FileStream)
                {
                    resultStream = resultStreamToAccess;
                }
                else if(streamTypePtr == StreamType.MemoryStream)
                {
                    // The MemoryStream option holds a copy of the bytes, so changes to it do not
                    // reach the file, whose handle is closed here.
                    var buffer = new byte[resultStreamToAccess.Length];
                    resultStreamToAccess.Read(buffer, 0, (int)resultStreamToAccess.Length);
                    resultStream = new MemoryStream(buffer);

                    resultStreamToAccess.Close();
                    resultStreamToAccess.Dispose();
                }
            }

            result.Payload = resultStream;

            return result;
        }

    }
}

/*
 * Manages a cluster's cache paths through generated PowerShell and multicast commands to add, get,
 * set and remove them, plus a helper that turns a cache path into a dated storage folder. Each of
 * the four commands takes the session cluster and checks its inputs. It returns an ApiReturn that
 * carries any failure as an error instead of throwing. Changes are written to the database first
 * and then mirrored in the cluster's in-memory CachePaths collection. Set and Remove accept either
 * a piped cache path object or an id, and Remove refuses paths that still have work queues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Net;
using ApiGenerator.Contracts.GenerationAttributes;
using ApiGenerator.Contracts.GenerationAttributes.Class;
using ApiGenerator.Contracts.GenerationAttributes.Method;
using ApiGenerator.Contracts.GenerationAttributes.Parameter;
using ApiGenerator.Contracts.Objects;
using Capture.Core.Data.Api.Configuration;
using Capture.Core.Data.Contracts.Configuration;
using Capture.Core.DataLayer;
using Capture.Core.Utility;
using Alphaleonis.Win32.Filesystem;

namespace Capture.Core.Data.Configuration
{
    [GenerateApi(ApiTarget.PowerShell, ApiTarget.MultiCast)]
    public class CachePathLogic
    {
        /// <summary>
        /// Two parameter sets exist: ExplicitCredentials (user name and password, the default) and
        /// CredentialObject (a NetworkCredential).
        /// </summary>
        [ApiMethod(Verb = "Add", Noun = "CachePath")]
        [DefaultParamSet(ParamSet = "ExplicitCredentials")]
        public static ApiReturn<Api.Configuration.CachePath> Add([SessionInject] ApiParameter<ICluster> cluster,
                                               [Required] ApiParameter<string> name,
                                               [Required] ApiParameter<string> location,
                                               ApiParameter<string> dateTimeCode, [Switch] ApiParameter<bool> autoCreate,
                                               ApiParameter<int> weight,
                                               ApiParameter<string> tempDirectory,
                                               [ParamSet("ExplicitCredentials")] ApiParameter<string> userName = null,
                                               [ParamSet("ExplicitCredentials")] ApiParameter<string> password = null,
                                               [ParamSet("CredentialObject")] ApiParameter<NetworkCredential> credential = null)
        {

            var retVal = new ApiReturn<Api.Configuration.CachePath>();
            try
            {

                var clusterPtr = cluster.GetApiParameterValue();
                var namePtr = name.GetApiParameterValue();
                var locationPtr = location.GetApiParameterValue();
                // Optional values fall back to defaults: no date foldering, weight 1, a temp
                // directory derived later, and an empty user name and password.
                var dateTimeCodePtr = dateTimeCode.GetApiParameterValue("");
                var autoCreatePtr = autoCreate.GetApiParameterValue();
                var weightPtr = weight.GetApiParameterValue(1);
                var tempDirectoryPtr = tempDirectory.GetApiParameterValue("");
                var userNamePtr = userName.GetApiParameterValue("");
                var passwordPtr = password.GetApiParameterValue("");
                var credentialPtr = credential.GetApiParameterValue();

                // All three required checks run before returning, so a caller missing several
                // inputs sees every error at once.
                if (clusterPtr == null) retVal.AddError(new ArgumentNullException("cluster"));
                if (string.IsNullOrWhiteSpace(namePtr)) retVal.AddError(new ArgumentNullException("name"));
                if (string.IsNullOrWhiteSpace(locationPtr)) retVal.AddError(new ArgumentNullException("location"));

                if (retVal.HasErrors()) return retVal;

                // A complete user name and password pair replaces any credential object. A lone
                // user name or password is ignored, and the credential object, possibly null, is
                // used instead.
                if (!string.IsNullOrWhiteSpace(userNamePtr) && !string.IsNullOrWhiteSpace(passwordPtr))
                    credentialPtr = new NetworkCredential(userNamePtr, passwordPtr);

                // The existence check and optional creation run inside the scope of a
                // Utility.Identity built from that credential; the scope ends before the database
                // write.
                using (new Utility.Identity(credentialPtr))
                {
                    if (!Directory.Exists(locationPtr))
                    {
                        if (autoCreatePtr)
                        {
                            Utility.FileSystem.CreateDirectoryRetry(locationPtr, 0, 0);
                        }
                        else
                        {
                            // Without autoCreate, a missing directory stops the add before
                            // anything is written to the database.
                            retVal.AddError(new Exception(string.Format("Directory {0} does not exist", locationPtr)));
                            return retVal;
                        }
                    }
                }

                // An explicit weight of 0 is treated like an omitted one and stored as 1; negative
                // weights pass through unchanged.
                if (weightPtr == 0) weightPtr = 1;

                // Example: location D:\Cache with no temp directory gives D:\Cache\Temp. That
                // folder is only named here, not created.
                if (string.IsNullOrWhiteSpace(tempDirectoryPtr))
                    tempDirectoryPtr = Path.Combine(locationPtr, "Temp");

                var _cachePath = new CachePath(clusterPtr.CoreDB,
                                                    locationPtr, dateTimeCodePtr, namePtr, weightPtr, tempDirectoryPtr);
                // The record is written to the database before it joins the cluster's CachePaths
                // collection, so a failed insert throws into the catch and leaves the collection
                // unchanged.
                _cachePath.AddToDB();
                clusterPtr.CachePaths.Add(_cachePath);
                retVal.Payload = new Api.Configuration.CachePath(_cachePath);
            }
            catch (Exception ex)
            {
                // Exceptions become errors on the result, so callers read failures from the return
                // value rather than catching them.
                retVal.AddError(ex);
            }
            return retVal;
        }


        [ApiMethod(Verb = "Get", Noun = "CachePath")]
        [DefaultParamSet(ParamSet = "None")]
        public static ApiReturn<Api.Configuration.CachePath[]> Get([SessionInject] ApiParameter<ICluster> cluster,
                                                 ApiParameter<string> name,
                                                 ApiParameter<string> location,
                                                 ApiParameter<string> dateFoldering,
                                                 ApiParameter<int?> cachePathId)
        {

            var retVal = new ApiReturn<Api.Configuration.CachePath[]>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var namePtr = name.GetApiParameterValue("");
                var locationPtr = location.GetApiParameterValue("");
                var dateFolderingPtr = dateFoldering.GetApiParameterValue("");
                var cachePathIdPtr = cachePathId.GetApiParameterValue(0);

                if (clusterPtr == null)
                {
                    retVal.AddError(new ArgumentNullException("cluster"));
                    return retVal;
                }

                // A blank connection string stops the lookup even when a cluster object is
                // supplied.
                if (string.IsNullOrWhiteSpace(clusterPtr.ConnectionString))
                {
                    retVal.AddError(new ArgumentException(
                            "The Connection String is not valid or you did not provide a valid Cluster."));
                    return retVal;
                }

                var _cachePathArray = new List<Api.Configuration.CachePath>();
                // Each criterion is skipped when its input is blank, or for the id when
                // IntNullZero holds; with no filters, every cache path is returned. Name matches
                // ignore case, while location and date foldering must match exactly, including
                // case. Example: name archive matches a path named Archive, but location d:\cache
                // does not match D:\Cache.
                _cachePathArray.AddRange(
                    from c in clusterPtr.CachePaths
                        .Where(cp => (cachePathIdPtr.IntNullZero() || cp.ID == cachePathIdPtr) &&
                                     (string.IsNullOrWhiteSpace(locationPtr) || cp.CacheRoot == locationPtr) &&
                                     (string.IsNullOrWhiteSpace(dateFolderingPtr) || cp.DateFoldering == dateFolderingPtr) &&
                                     (string.IsNullOrWhiteSpace(namePtr) || string.Compare(cp.CacheName, namePtr, true) == 0))
                        .Cast<CachePath>()
                    select new Api.Configuration.CachePath(c));

                // No matches produce an empty array, not an error.
                retVal.Payload = _cachePathArray.ToArray();
            }
            catch (Exception ex)
            {
                retVal.AddError(ex);
            }
            return retVal;
        }

        /// <summary>
        /// The target is identified either by a piped API object (ByObject) or by id (ById).
        /// Parameters marked Exclude are left out of the multicast command.
        /// </summary>
        [ApiMethod(Verb = "Set", Noun = "CachePath")]
        public static ApiReturn<Api.Configuration.CachePath> Set([SessionInject] ApiParameter<ICluster> cluster,
                                    [Pipeline] [ParamSet("ByObject")] [Exclude(ApiTarget.MultiCast)]
                                    ApiParameter<Api.Configuration.CachePath> cachePath = null,
                                    [Pipeline] [ParamSet("ById")] [Exclude(ApiTarget.MultiCast)]
                                    ApiParameter<int?> cachePathId = null,
                                    ApiParameter<int> weight = null,
                                    ApiParameter<string> name = null,
                                    [Exclude(ApiTarget.MultiCast)] ApiParameter<string> location = null,
                                    [Exclude(ApiTarget.MultiCast)] ApiParameter<string> dateFoldering = null,
                                    [Exclude(ApiTarget.MultiCast)] ApiParameter<string> tempDirectory = null,
                                    [Switch] ApiParameter<bool> autoCreate = null)
        {
            var retVal = new ApiReturn<Api.Configuration.CachePath>();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var cachePathPtr = cachePath.GetApiParameterValue();
                var cachePathIdPtr = cachePathId.GetApiParameterValue();
                var locationPtr = location.GetApiParameterValue();
                var tempDirectoryPtr = tempDirectory.GetApiParameterValue();
                var autoCreatePtr = autoCreate.GetApiParameterValue();

                if (clusterPtr == null) retVal.AddError(new ArgumentNullException("cluster"));
                // At least one identifier is required. If both are given, the id wins, because the
                // lookup below overwrites the object.
                if (cachePathPtr == null && !cachePathIdPtr.HasValue)
                    retVal.AddError(new ArgumentException("CachePath object or CachePath cachePathId required"));

                if (retVal.HasErrors()) return retVal;

                if (cachePathIdPtr.HasValue)
                {
                    // SingleOrDefault throws if two cache paths share the id, and that exception
                    // is reported through the catch.
                    var _temp = clusterPtr.CachePaths.SingleOrDefault(c => c.ID == cachePathIdPtr);
                    if (_temp != null)
                        cachePathPtr = new Api.Configuration.CachePath(_temp);
                    else
                    {
                        retVal.AddError(new Exception(
                                            string.Format("Could not find CachePath with Id: {0}", cachePathIdPtr)));
                        return retVal;
                    }
                }

                // The new location is checked, and created when autoCreate is set, before any
                // property changes, so a missing directory leaves the record untouched. Unlike
                // Add, no credential scope wraps this check.
                if (!string.IsNullOrWhiteSpace(locationPtr) && !Directory.Exists(locationPtr))
                {
                    if (autoCreatePtr)
                    {
                        Utility.FileSystem.CreateDirectoryRetry(locationPtr, 0, 0);
                    }
                    else
                    {
                        retVal.AddError(new Exception(string.Format("Directory {0} does not exist", locationPtr)));
                        return retVal;
                    }
                }

                // Single throws when no cache path in the cluster has the object's id; the catch
                // turns that into an error.
                var _cp = (CachePath) clusterPtr.CachePaths.Single(cp => cp.ID == cachePathPtr.Id);
                if (cachePathPtr == null)
                    cachePathPtr = new Api.Configuration.CachePath(_cp);
                var _cachePathString = _cp.CacheRoot; // Get current CacheRoot value for temp folder check
                // Each property is recomputed from the object's value through SetHelper with the
                // matching parameter. It is applied to the cluster's own CachePath instance, not
                // to the passed object.
                _cp.SetProperty("CacheName", cachePathPtr.CacheName.SetHelper(name));
                _cp.SetProperty("CacheRoot", cachePathPtr.CacheRoot.SetHelper(location));
                _cp.SetProperty("Weight", cachePathPtr.Weight.SetHelper(weight));
                _cp.SetProperty("DateFoldering", cachePathPtr.DateFoldering.SetHelper(dateFoldering));

                // Temp directory, if not given explicitly, follows a changed CacheRoot
                if (string.IsNullOrWhiteSpace(tempDirectoryPtr) && _cachePathString != _cp.CacheRoot)
                    tempDirectoryPtr = Path.Combine(_cp.CacheRoot, "Temp");

                // Example: the root moves from C:\Cache to D:\Cache with no temp directory given,
                // so TempDirectory becomes D:\Cache\Temp. When the root is unchanged, the object's
                // temp directory goes through SetHelper instead.
                _cp.SetProperty("TempDirectory", string.IsNullOrWhiteSpace(tempDirectoryPtr)
                                                     ? cachePathPtr.TempDirectory.SetHelper(tempDirectory)
                                                     : tempDirectoryPtr);

                // The database update happens before the API object is passed to Replace, so a
                // failed update throws before that step.
                _cp.UpdateInDB();

                Api.Configuration.CachePath.Replace(_cp, cachePathPtr);

                // The returned payload is built from the updated instance.
                retVal.Payload = new Api.Configuration.CachePath(_cp);
            }
            catch (Exception ex)
            {
                retVal.AddError(ex);
            }
            return retVal;
        }


        /// <summary>
        /// Remove takes the same two identification modes as Set, and deletion is refused while
        /// work queues exist for the path.
        /// </summary>
        [ApiMethod(Verb = "Remove", Noun = "CachePath")]
        public static ApiReturn Remove([SessionInject] ApiParameter<ICluster> cluster,
                                       [Pipeline] [ParamSet("ByObject")] [Exclude(ApiTarget.MultiCast)]
                                       ApiParameter<Api.Configuration.CachePath> cachePath = null,
                                       [Pipeline] [ParamSet("ById")] [Exclude(ApiTarget.MultiCast)]
                                       ApiParameter<int?> cachePathId = null)
        {
            var retVal = new ApiReturn();
            try
            {
                var clusterPtr = cluster.GetApiParameterValue();
                var cachePathPtr = cachePath.GetApiParameterValue();
                var cachePathIdPtr = cachePathId.GetApiParameterValue();

                if (clusterPtr == null) retVal.AddError(new ArgumentNullException("cluster"));
                if (cachePathPtr == null && !cachePathIdPtr.HasValue)
                    retVal.AddError(new ArgumentException("CachePath object or CachePath cachePathId required"));

                if (retVal.HasErrors()) return retVal;

                // Here the object's id wins over an explicit id, the opposite of Set.
                cachePathIdPtr = cachePathPtr == null ? cachePathIdPtr : cachePathPtr.Id;
                // Work queues for this cache path are looked up first. Their output records are
                // forwarded, and a search that reports errors ends the removal.
                var wqRet = WorkQueueLogic.Search((Cluster) clusterPtr, cachePathId: cachePathIdPtr);
                retVal.AppendOutputRecords(wqRet.OutputRecords);
                if (wqRet.HasErrors()) return retVal;
                // Any work queue found with this cache path id blocks removal, and nothing is
                // deleted.
                if (wqRet.Payload.Any(wq => wq.CachePathId.Equals(cachePathIdPtr)))
                {
                    retVal.AddError(new Exception("Attempt to remove Cache Path with existant work."));
                    return retVal;
                }

                var _cp = (CachePath) clusterPtr.CachePaths.Single(cp => cp.ID == cachePathIdPtr);
                // The database row is deleted before the in-memory entry. Single throws into the
                // catch when the id is unknown.
                _cp.RemoveFromDB();
                clusterPtr.CachePaths.Remove(_cp);
            }
            catch (Exception ex)
            {
                retVal.AddError(ex);
            }
            return retVal;
        }

        /// <summary>
        /// Builds the path for a new document using CachePaths.
        /// 
        /// CachePaths have a CacheRoot and possibly a DateTimeFoldering scheme.
        /// 
        /// Combine these together to create a specific path for the document storage location
        /// </summary>
        public static string GetNewDocumentCachePath(Api.Configuration.CachePath cachepathobj)
        {
            var _path = cachepathobj.CacheRoot;
            // The local clock is read once, so every date folder comes from the same moment.
            var _date = DateTime.Now;

            if (!string.IsNullOrEmpty(cachepathobj.DateFoldering))
            {
                // DateFoldering is split on backslashes, and each non-empty segment is used as a
                // DateTime format string, giving one nested folder per segment. Empty segments
                // from leading, trailing or doubled backslashes are skipped. Example: root
                // C:\Cache with foldering yyyy\MM\dd gives C:\Cache followed by the four-digit
                // year, two-digit month and two-digit day. A one-letter segment is read as a
                // standard format, so d yields the short date rather than the day number.
                var _datefolders = cachepathobj.DateFoldering.Split('\\');
                foreach (string _folder in _datefolders)
                {
                    if (!string.IsNullOrEmpty(_folder))
                        _path = Path.Combine(_path, _date.ToString(_folder));
                }
            }

            // The folders are only named here; nothing is created on disk.
            return _path;
        }
    }
}

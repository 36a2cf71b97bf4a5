/*
 * Extracts a native worker library embedded as a manifest resource, writes it to a folder on disk
 * and loads it with LoadLibrary, counting the callers that use it. WorkerLoaderInitialize checks
 * the processor architecture. For the caller that raises the count from 0 to 1, it runs
 * LoadWorkerDllFromAssemblyResource and then hands the path and handle to WorkerCleanUp for
 * release at process exit. The resource is stored either plain or packed behind a header, and
 * packed data is expanded by SSMUnpack using the SSMInverseFreq table. A file already on disk is
 * loaded only when its bytes equal the extracted ones; otherwise it is deleted and rewritten, with
 * short sleeps between retries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Reflection;
using System.IO;
using System.Security.Cryptography;
using System.Globalization;
using System.Threading;

namespace Drarivan.Loader.Net
{

    class WorkerLoader
    {
        public enum Platform
        {
            X86,
            X64,
            Unknown
        }

        /// <summary>
        /// Module handle returned by LoadLibrary; stays zero until a load succeeds, and is shared
        /// by all instances because it is static.
        /// </summary>
        private static IntPtr m_hWorkerLib = IntPtr.Zero;
        /// <summary>
        /// Set only after a successful load and cleanup registration; every caller of
        /// WorkerLoaderInitialize receives this value.
        /// </summary>
        private static bool m_bInitialized = false;
        /// <summary>
        /// One increment per WorkerLoaderInitialize call and one decrement per
        /// WorkerLoaderTerminate call or failed first load; only the transition to 1 can trigger
        /// extraction.
        /// </summary>
        private static int m_iRefCount = 0;
        /// <summary>
        /// Static chunk size for plain resources; it is lowered permanently to a smaller resource's
        /// length, e.g. a 10000-byte resource sets it to 10000 for all later reads.
        /// </summary>
        private static int m_iReadWriteBufferSize = 512000;
        /// <summary>
        /// Full path of the extracted library, set during extraction and later passed to
        /// WorkerCleanUp.
        /// </summary>
        private static string m_strWorkerLibNameAndPath;
        internal WorkerLoader()
        {
        }

        internal int WorkerLoaderRefCount()
        {
            return m_iRefCount;
        }

        internal static bool CheckSupportedPlatform()
        {
            return (CheckSupportedPlatform(true));
        }

        /// <summary>
        /// Returns true for the 32-bit Intel and AMD64 native architectures; any other value either
        /// throws PlatformNotSupportedException or returns false, depending on bThrowException.
        /// </summary>
        internal static bool CheckSupportedPlatform(Boolean bThrowException)
        {
            // Windows version 5.0 is accepted without querying the system information at all.
            if (Environment.OSVersion.Version.Major == 5 &&
                Environment.OSVersion.Version.Minor == 0)
            {
                //Windows 2000 Platform so just return true
                return true;
            }

            SYSTEM_INFO si = new SYSTEM_INFO();
            // GetNativeSystemInfo reports the machine architecture rather than the process's, so a
            // 32-bit process on 64-bit Windows sees AMD64.
            WorkerLoader.GetNativeSystemInfo(ref si);

            switch (si.processorArchitecture)
            {
                case PROCESSOR_ARCHITECTURE_INTEL:
                    return true;
                case PROCESSOR_ARCHITECTURE_AMD64:
                    return true;
            }

            if (bThrowException)
            {
                Assembly a = Assembly.GetExecutingAssembly();
                AssemblyName name = a.GetName();

                // The numeric architecture code is appended directly after the period with no
                // separator.
                string strMessage = "The " + name.Name + " component does not support this environment." + si.processorArchitecture.ToString();
                throw new PlatformNotSupportedException(strMessage);
            }

            return false;
        }

        /// <summary>
        /// Locking on the type object serializes all initializers in the process. The return value
        /// is m_bInitialized, so later callers see true once the first load has succeeded.
        /// </summary>
        internal bool WorkerLoaderInitialize(String strWorkerDllName, String strGUID, String strResourceName)
        {
            Type type = typeof(WorkerLoader);
            lock (type)
            {
                // An unsupported platform throws here, before the reference count is touched.
                WorkerLoader.CheckSupportedPlatform() ;

                // Only the caller that raises the count to 1 attempts a load. If the count later
                // returns to 0 and rises again, m_bInitialized prevents a second extraction.
                if (Interlocked.Increment(ref m_iRefCount) == 1)
                {
                    // Builds the path of a marker file in the system directory; when that file
                    // exists, extraction is skipped, and the method returns false unless an
                    // earlier load succeeded.
                    StringBuilder strWindowsDir = new StringBuilder((int)MAX_PATH_AND_FILENAME);
                    GetSystemDirectory(strWindowsDir, MAX_PATH_AND_FILENAME);
                    string strSeparator = new string(Path.DirectorySeparatorChar, 1);
                    if (!strWindowsDir.ToString().EndsWith(strSeparator))
                    {
                        strWindowsDir.Append(strSeparator);
                    }
                    strWindowsDir.Append("PicWorkerLoaderDebug.txt");

                    if (!File.Exists(strWindowsDir.ToString()))
                    {
                        if (!m_bInitialized)
                        {
                            try
                            {
                                LoadWorkerDllFromAssemblyResource(strWorkerDllName, strGUID, strResourceName);
                                WorkerCleanUp.Initialize(GetExtractionNameAndPath(), m_hWorkerLib);
                                m_bInitialized = true;
                            }
                            catch
                            {
                                // Undoes this call's increment so the next caller becomes the
                                // first again and retries the load; the original exception is
                                // rethrown.
                                Interlocked.Decrement(ref m_iRefCount);
                                throw;
                            }
                        }
                    }
                }
            }

            return m_bInitialized;
        }

        internal bool WorkerLoaded()
        {
            return WorkerCleanUp.WorkerLoaded();
        }

        /// <summary>
        /// Only lowers the count and always returns false; the library stays loaded until
        /// WorkerCleanUp runs at process exit.
        /// </summary>
        internal bool WorkerLoaderTerminate()
        {
            bool bRet = false;

            Interlocked.Decrement(ref m_iRefCount);

            return bRet;
        }

        internal string GetExtractionNameAndPath()
        {
            return m_strWorkerLibNameAndPath;
        }

        private void LoadWorkerDllFromAssemblyResource(String strWorkerDllName, String strGUID, String strResourceName)
        {
            Assembly a = Assembly.GetExecutingAssembly();
            // Without a resource name, one is derived: the last dot-separated part of the assembly
            // name, a dot, then the DLL name upper-cased with its extension changed. For example,
            // assembly A.B.C with worker.dll gives C.WORKER.ssm, because ToUpper runs before
            // ChangeExtension.
            if (null == strResourceName)
            {
                int iTest = a.GetName().Name.LastIndexOf(".");

                if (iTest > -1)
                {
                    strResourceName = a.GetName().Name.Remove(0, iTest + 1);
                }
                else
                {
                    strResourceName = a.GetName().Name;
                }

                string strUpperCaseName = strWorkerDllName.ToUpper(CultureInfo.InvariantCulture);
                strUpperCaseName = System.IO.Path.ChangeExtension(strUpperCaseName, ".ssm");

                strResourceName = strResourceName + "." + strUpperCaseName;
            }

            Stream s = a.GetManifestResourceStream(strResourceName);
            if (null == s)
            {
                String str = "No resource found by the name of ";
                str += strResourceName;
                throw new Drarivan.Loader.Net.WorkerLoaderException(str);
            }
            if (0 == s.Length)
            {
                String str = "Zero length resource found by the name of ";
                str += strResourceName;
                throw new Drarivan.Loader.Net.WorkerLoaderException(str);
            }

            BinaryReader reader = new BinaryReader(s);
            _SSMHEAD ssmHead = new _SSMHEAD(_SSMHEAD_SIZEOF_NAME);
            bool bIsSSM = false;

            // The first four bytes are read as a little-endian UInt32. When they match the
            // signature, the rest of the header (12-byte name, date, time, unpacked size, window
            // size) follows; of these, only UPSize is used below.
            ssmHead.Sig = reader.ReadUInt32();
            if (_SSM_SIGNATURE == ssmHead.Sig)
            {
                bIsSSM = true;
                ssmHead.Name = reader.ReadBytes(_SSMHEAD_SIZEOF_NAME);
                ssmHead.Date = reader.ReadUInt16();
                ssmHead.Time = reader.ReadUInt16();
                ssmHead.UPSize = reader.ReadUInt32();
                ssmHead.WinSize = reader.ReadInt32();
            }
            else
            {
                // A plain resource is rewound so its first four bytes become part of the copied
                // data.
                s.Seek(0, SeekOrigin.Begin);
            }

            String strSeparator = new string(Path.DirectorySeparatorChar, 1);
            String strPath = "";

            //See if an override is in place
            try
            {
                StringBuilder strDllFullPath = new StringBuilder((int)MAX_PATH_AND_FILENAME);
                if (Drarivan.Loader.Net.WorkerLoader.GetModuleFileName(IntPtr.Zero, strDllFullPath, MAX_PATH_AND_FILENAME) > 0)
                {
                    // Everything from the last separator onward is cut, leaving the executable's
                    // directory; nPos must be above 0.
                    int nPos = strDllFullPath.ToString().LastIndexOf(Path.DirectorySeparatorChar);
                    if (nPos > 0)
                    {
                        int nEnd = strDllFullPath.Length;
                        strDllFullPath.Remove(nPos, nEnd - nPos);
                        strDllFullPath.Append("\\pegasusworkerloader.ini");
                        StringBuilder strConfigValue = new StringBuilder((int)MAX_PATH_AND_FILENAME);
                        if (Drarivan.Loader.Net.WorkerLoader.GetPrivateProfileString("pegasusworkerloader", "tempdir", "", strConfigValue,
                                                                MAX_PATH_AND_FILENAME, strDllFullPath.ToString()) > 0 && strConfigValue.Length > 0)
                        {
                            if (strConfigValue[strConfigValue.Length - 1] == Path.DirectorySeparatorChar)
                            {
                                strConfigValue.Remove(strConfigValue.Length - 1, 1);
                            }

                            strPath = strConfigValue.ToString();
                        }
                    }
                }
            }
            catch
            {
            }

            if (strPath.Length == 0)
            {
                bool bVistaOrLater = false;
                try
                {
                    // The temp path is used on Win32NT with major version above 4, otherwise the
                    // common application data folder.
                    bVistaOrLater = (Environment.OSVersion.Platform == PlatformID.Win32NT
                        && Environment.OSVersion.Version.Major > 4);
                    if (bVistaOrLater)
                        strPath = Path.GetTempPath();
                    else
                        strPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                }
                catch
                {
                }
                // Falls back to the Windows directory when both lookups failed or returned empty.
                if (strPath.Length == 0)
                {
                    StringBuilder strWindowsDir = new StringBuilder((int)MAX_PATH_AND_FILENAME);
                    GetWindowsDirectory(strWindowsDir, MAX_PATH_AND_FILENAME);
                    strPath = strWindowsDir.ToString();
                }

                if (bVistaOrLater)
                {
                    StringBuilder longPath = new StringBuilder((int)MAX_PATH_AND_FILENAME);
                    // GetTempPath can return short 8.3 names; these are expanded so the final path
                    // uses long names.
                    GetLongPathName(strPath, longPath,MAX_PATH_AND_FILENAME);
                    strPath = longPath.ToString();
                }

                // The default layout is base folder, a fixed subfolder, then the GUID, e.g.
                // <temp>\<fixed>\<GUID>.
                strPath = Path.Combine(strPath, @"Drarivan");

                if (!strPath.EndsWith(strSeparator))
                {
                    strPath += strSeparator;
                }
                string strGuid = strGUID;

                strPath += strGuid;
            }

            // A 64-bit process adds an x64 subfolder, so 32- and 64-bit copies never share a file;
            // this also applies to an override path.
            if (IntPtr.Size == 8)
            {
                strPath = strPath + strSeparator + "x64";
            }

            m_strWorkerLibNameAndPath = strPath + strSeparator + strWorkerDllName;

            Byte[] DllContents;
            if (!bIsSSM)
            {	//	assumes pass through
                // Plain data is copied chunk by chunk into a MemoryStream until Read returns 0.
                if (m_iReadWriteBufferSize > s.Length)
                {
                    m_iReadWriteBufferSize = (int)(s.Length);
                }

                Byte[] m_readWriteBuffer = new Byte[m_iReadWriteBufferSize];
                using (MemoryStream ms = new MemoryStream())
                {
                    while (true)
                    {
                        int NumBytesRead = s.Read(m_readWriteBuffer, 0, m_iReadWriteBufferSize);
                        if (0 == NumBytesRead)
                            break;
                        ms.Write(m_readWriteBuffer, 0, NumBytesRead);
                    }
                    DllContents = ms.ToArray();
                }
            }
            else
            {
                // This buffer is sized to the whole stream although the header was already
                // consumed, so its tail stays zero; SSMUnpack stops at its end marker instead of
                // at the buffer length.
                Byte[] CompressedBuffer = new Byte[s.Length];
                Byte[] DecompressedBuffer = new Byte[(int)ssmHead.UPSize];
                int nLenOfFile = (int)(s.Length);
                int iNumBytesReadTotal = 0;
                while (nLenOfFile > 0)
                {
                    int iNumBytesRead = s.Read(CompressedBuffer, iNumBytesReadTotal, nLenOfFile);
                    if (0 == iNumBytesRead)
                    {
                        break;
                    }
                    iNumBytesReadTotal += iNumBytesRead;
                    nLenOfFile -= iNumBytesRead;
                }
                if (!SSMUnpack(CompressedBuffer, DecompressedBuffer))
                {
                    StringBuilder sb = new StringBuilder(2056);
                    sb.Append("Error occurred decompressing resource: ");
                    sb.Append(strResourceName);

                    throw new Drarivan.Loader.Net.WorkerLoaderException(sb.ToString());
                }
                DllContents = DecompressedBuffer;
            }

            FileStream worker = null;
            FileStream fs = null;
            int iTime = 100;
            // Up to 100 attempts, each sleeping 100 ms after a transient I/O failure. Each attempt
            // opens an existing file, or creates a missing directory or file, then compares the
            // bytes, loads the file if they match, or deletes it so the next attempt can rewrite
            // it.
            for (int iLoops = 0; iLoops < 100; iLoops++)
            {
                worker = null;
                try
                {
                    // FileShare.Read lets other readers in but blocks writers and deleters while
                    // the file is compared and loaded.
                    worker = File.Open(m_strWorkerLibNameAndPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                catch (DirectoryNotFoundException)
                {
                    try
                    {
                        Directory.CreateDirectory(strPath);
                        // Directory creation uses up one attempt; if another process creates the
                        // directory first, its existence is enough to continue.
                        continue;
                    }
                    catch (IOException)
                    {
                        Thread.Sleep(iTime);
                        if (Directory.Exists(strPath))
                            continue;
                        throw;
                    }
                }
                catch (FileNotFoundException)
                {
                    try
                    {
                        // CreateNew fails when another process has just created the file; after
                        // the sleep, the next attempt opens and compares that file instead.
                        fs = File.Open(m_strWorkerLibNameAndPath, FileMode.CreateNew, FileAccess.Write, FileShare.None);
                        fs.Write(DllContents, 0, DllContents.Length);

                        //we know that the file did not exist so go ahead and
                        //try and call LoadLibrary
                    }
                    catch (IOException)
                    {
                        if (fs != null)
                        {
                            fs.Close();
                            fs = null;
                        }
                        Thread.Sleep(iTime);
                        continue;
                    }
                }
                catch (IOException)
                {
                    Thread.Sleep(iTime);
                    continue;
                }
                // The exclusive write handle must be closed before the file can be reopened for
                // reading below.
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }

                bool bWorthALoad = false;
                try
                {
                    // worker is null only when this attempt has just written the file.
                    if (worker == null)
                        worker = File.Open(m_strWorkerLibNameAndPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    bWorthALoad = IsExpectedContent(worker, DllContents);
                }
                catch (IOException)
                {
                    if (worker != null)
                        worker.Close();
                    Thread.Sleep(iTime);
                    continue;
                }

                // The read handle stays open across LoadLibrary, so the compared bytes cannot be
                // replaced before the load.
                if (bWorthALoad)
                    m_hWorkerLib = Drarivan.Loader.Net.WorkerLoader.LoadLibrary(m_strWorkerLibNameAndPath);
                worker.Close();

                // A mismatched file is deleted so the next attempt recreates it; if deletion
                // fails, e.g. because another process holds it, the attempt sleeps and retries.
                if (!bWorthALoad)
                {
                    try
                    {
                        File.Delete(m_strWorkerLibNameAndPath);
                    }
                    catch (IOException)
                    {
                        Thread.Sleep(iTime);
                        continue;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        Thread.Sleep(iTime);
                        continue;
                    }
                }
                // When matching content fails to load, the loop continues without sleeping until
                // the attempts are used up.
                if (m_hWorkerLib != IntPtr.Zero)
                    break;
            }
            if (m_hWorkerLib == IntPtr.Zero)
            {
                String str = "Failed to load worker dll: ";
                str += m_strWorkerLibNameAndPath;
                throw new Drarivan.Loader.Net.WorkerLoaderException(str);
            }
        }

        private static bool IsExpectedContent(Stream stream, Byte[] expected)
        {
            // A length mismatch returns false before any bytes are read; otherwise the stream is
            // rewound and compared in chunks of at most 81920 bytes.
            if (stream.Length != expected.Length)
                return false;
            stream.Seek(0, SeekOrigin.Begin);
            Byte[] buffer = new Byte[81920];
            int offset = 0;
            while (offset < expected.Length)
            {
                int read = stream.Read(buffer, 0, Math.Min(buffer.Length, expected.Length - offset));
                // Early end of stream counts as a mismatch.
                if (0 == read)
                    return false;
                for (int i = 0; i < read; i++)
                {
                    if (buffer[i] != expected[offset + i])
                        return false;
                }
                offset += read;
            }
            return true;
        }

        //	UnPack an SSM Module
        bool SSMUnpack(Byte[] InBuffer, Byte[] OutBuffer)
        {
            // Each token starts with byte b. Values below 192 emit one table byte; 240 to 254 copy
            // (b & 0x0F)+1 raw bytes; 255 followed by 255 ends the data, and 255 followed by any
            // other byte fails. Values 192 to 239 form a back-reference from two or three bytes.
            uint v, nMatchLen, nMatchDist;
            byte bNext;
            int In = 0, Out = 0;	//	Pointers to Src/Dst Buffers

            while (true)
            {
                bNext = InBuffer[In++];
                if (bNext < 192)
                {
                    OutBuffer[Out++] = SSMInverseFreq[bNext];
                }
                else if (bNext >= 240)
                {
                    if (bNext == 255)
                    {
                        if (InBuffer[In++] == 255)
                            break;
                        else
                            return false;
                    }
                    else
                    {
                        // The do-while copies bNext+1 bytes, e.g. 0xF2 copies 3.
                        bNext &= 0x0f;
                        do
                            OutBuffer[Out++] = InBuffer[In++];
                        while (bNext-- > 0);
                    }
                }
                else
                {
                    // In the short form (bit 0x2000 clear) the length is 3 to 10 and the distance
                    // 0 to 1023. For example, 0xC5 0x10 gives v=0xC510, length ((v>>10)&7)+3=4,
                    // distance 272, so 4 bytes are copied from 273 positions back. The long form
                    // gives lengths 4 to 67 and a 14-bit distance taken from a third byte.
                    v = (uint)((bNext << 8) | InBuffer[In++]);
                    if ((v & 0x2000) == 0)
                    {
                        nMatchLen = ((v >> 10) & 7) + 3;
                        nMatchDist = (v & 1023);
                    }
                    else
                    {
                        nMatchLen = ((v >> 6) & 63) + 4;
                        nMatchDist = ((v & 63) << 8) | InBuffer[In++];
                    }

                    // The +1 means distance 0 repeats the previous byte; copying byte by byte lets
                    // an overlapping source repeat a run.
                    int iCopyFrom = (int)(Out - (nMatchDist + 1));

                    while (nMatchLen-- > 0)
                        OutBuffer[Out++] = OutBuffer[iCopyFrom++];
                }
            }

            // Success requires the output to be filled exactly. Writing past either buffer throws
            // IndexOutOfRangeException instead of returning false, and that exception leaves
            // LoadWorkerDllFromAssemblyResource.
            return (In <= InBuffer.Length && OutBuffer.Length == (int)Out);
        }

        /// <summary>
        /// Fields follow the read order used above, taking 28 bytes in the stream with the 12-byte
        /// name.
        /// </summary>
        [CLSCompliant(false)]
        struct _SSMHEAD
        {
            public _SSMHEAD(int iNameSize)
            {
                Name = new byte[iNameSize];
                Sig = 0;
                Date = 0;
                Time = 0;
                UPSize = 0;
                WinSize = 0;
            }
            public UInt32 Sig;
            public byte[] Name;
            public UInt16 Date;
            public UInt16 Time;
            public UInt32 UPSize;
            public Int32 WinSize;
        };

        /// <summary>
        /// Maps token values to output bytes; SSMUnpack reads only indices below 192.
        /// </summary>
        private static Byte[] SSMInverseFreq = new Byte[]
				{
					0, 255, 139, 1, 69, 3, 128, 232, 2, 102,
					137, 8, 38, 4, 103, 5, 131, 119, 16, 80,
					195, 205, 10, 118, 15, 203, 6, 144, 12, 192,
					11, 235, 133, 183, 233, 161, 85, 71, 199, 20,
					117, 240, 116, 70, 9, 32, 24, 136, 7, 76,
					86, 236, 138, 141, 196, 193, 28, 94, 49, 224,
					14, 184, 248, 59, 64, 63, 254, 208, 194, 114,
					125, 129, 68, 82, 106, 182, 36, 228, 87, 216,
					31, 13, 93, 30, 142, 95, 22, 252, 52, 229,
					17, 160, 210, 48, 250, 51, 18, 200, 140, 101,
					148, 43, 198, 126, 83, 220, 50, 53, 26, 100,
					21, 25, 124, 56, 78, 244, 176, 81, 211, 115,
					91, 163, 41, 40, 77, 61, 130, 88, 246, 201,
					202, 54, 44, 57, 120, 247, 226, 132, 209, 112,
					90, 19, 104, 212, 251, 154, 108, 243, 189, 33,
					204, 180, 105, 62, 46, 96, 66, 60, 152, 110,
					29, 84, 179, 164, 219, 37, 178, 165, 111, 45,
					225, 97, 73, 149, 92, 89, 109, 234, 242, 23,
					214, 188, 74, 168, 218, 239, 58, 55, 253, 34,
					134, 42, 65, 99, 123, 156, 238, 249, 72, 127,
					146, 67, 227, 107, 122, 185, 186, 98, 230, 121,
					79, 241, 217, 47, 222, 167, 191, 75, 245, 206,
					113, 215, 237, 150, 174, 172, 162, 157, 207, 197,
					27, 175, 170, 190, 177, 135, 181, 187, 223, 166,
					153, 145, 39, 231, 221, 158, 35, 169, 147, 173,
					143, 213, 155, 159, 171, 151
				};

        #region Windows API code
        /// <summary>
        /// Returns zero on failure, which keeps the retry loop going.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(String strDllName);

        /// <summary>
        /// Only the INTEL and AMD64 values are accepted by CheckSupportedPlatform.
        /// </summary>
        internal const ushort PROCESSOR_ARCHITECTURE_INTEL = 0;
        internal const ushort PROCESSOR_ARCHITECTURE_AMD64 = 9;
        internal const ushort PROCESSOR_ARCHITECTURE_X86_WIN64 = 10;
        internal const ushort PROCESSOR_ARCHITECTURE_UNKNOWN = 0xFFFF;

        /// <summary>
        /// Sequential layout mirrors the native structure; the IntPtr fields change size with
        /// process bitness, and the reserved field keeps the later offsets aligned.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEM_INFO
        {
            public ushort processorArchitecture;
            private ushort reserved;
            public uint pageSize;
            public IntPtr minimumApplicationAddress;
            public IntPtr maximumApplicationAddress;
            public IntPtr activeProcessorMask;
            public uint numberOfProcessors;
            public uint processorType;
            public uint allocationGranularity;
            public ushort processorLevel;
            public ushort processorRevision;
        }

        [DllImport("kernel32.dll")]
        internal static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

        /// <summary>
        /// Compared with the first four bytes of the resource as read by BinaryReader.
        /// </summary>
        private const UInt32 _SSM_SIGNATURE = 0x004D5353;
        private const int _SSMHEAD_SIZEOF_NAME = 12;

        /// <summary>
        /// Capacity, in characters, of every path StringBuilder passed to the Windows calls below.
        /// </summary>
        private const UInt32 MAX_PATH_AND_FILENAME = 516;

        [DllImport("kernel32.dll")]
        private static extern uint GetLongPathName(String strShortPath, [Out]StringBuilder sbLongPath, uint nBufferLength);

        [DllImport("kernel32.dll")]
        private static extern uint GetSystemDirectory([Out]StringBuilder sbSystemDir,
                                                                    uint nBufferLength);

        [DllImport("kernel32.dll")]
        private static extern uint GetWindowsDirectory([Out]StringBuilder sbWindowsDir,
                                                                    uint nBufferLength);

        [DllImport("kernel32.dll")]
        private static extern uint GetPrivateProfileString(String strSectionName, String strKeyName,
                                                                            String strDefaulValue, [Out]StringBuilder sbValue,
                                                                            uint dwValueSize, String strIniName);

        [DllImport("kernel32.dll")]
        private static extern uint GetModuleFileName(IntPtr hModule, [Out]StringBuilder sbModuleFilename, uint dwFilenameSize);

        #endregion
    }
}

/*
 * The boundary to the native imaging worker. The worker DLL cannot be had, so each import forwards to
 * the stand-in engine in stubs/ImagXpressWorker: loading it, creating and freeing the workspace and
 * taking the licence data succeed; every other call meets the engine's licence check, which refuses.
 * Calls that give a Result give the licence error, out parameters come back zeroed, and the view's
 * calls that give a value give zero, their error being what PS_GetIXError reports.
 */
using System;
using System.Drawing;
using ImagXpressWorker;

namespace Drarivan.ImagXpressSdk
{
    internal class WorkerImports
    {
        internal delegate bool DesignRunProc(int dwID);

        // The edition asked for when a feature of the professional edition (tags, IPTC and MODCA data) is used.
        internal const bool ProfessionalEdition = true;

        // The stand-in engine is a managed assembly, bound by the runtime: there is no DLL to unpack, so
        // WorkerLoader is not needed; the engine only counts the loads.
        internal static void LoadWorkerDllFromResource() { Engine.Load(); }
        internal static bool IsWorkerDllLoaded() { return Engine.IsLoaded; }
        internal static void UnloadWorkerDll() { Engine.Unload(); }

        internal static Result IX_WrkrInit(out IntPtr worker, string assemblyName, IxControlType controlType, DesignRunProc designRun, IntPtr reserved) { return (Result)Engine.Open(out worker); }
        internal static Result IX_WrkrDelete() { return (Result)Engine.Ok; }
        internal static Result IX_FreeWorkspace(IntPtr worker) { return (Result)Engine.Close(worker); }
        internal static Result IX_SetSolutionName(IntPtr worker, string solutionName) { return (Result)Engine.Accept(); }
        internal static Result IX_SetSolutionKey(IntPtr worker, uint key1, uint key2, uint key3, uint key4) { return (Result)Engine.Accept(); }
        internal static Result IX_SetOEMLicenseKey(IntPtr worker, string oemLicenseKey) { return (Result)Engine.Accept(); }
        // Every view call meets the licence check, so the view's last error is the licence error.
        internal static int PS_GetIXError(IntPtr view, bool clear) { return Engine.CheckLicense(); }

        internal static Result IX_AddRedeyeRectangle(IntPtr image, int processorId, out int index, int left, int top, int width, int height, int confidence) { index = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_AddTag(IntPtr image, int tagNumber, byte tagLevel, short tagType, int tagElementsCount, object pData) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AdjustColorBalance(IntPtr image, int processorId, short color, short red, short green, short blue) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AdjustHSL(IntPtr image, int processorId, AdjustType adjustType, int hue, int saturation, int luminance) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AdjustLightness(IntPtr image, int processorId, short shadows, short highlights) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AdjustRGB(IntPtr image, int processorId, AdjustType adjustType, int red, int green, int blue) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AlphaAdd(IntPtr image, int processorId, int width, int height, int stride, IntPtr scan0) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AlphaAddHandle(IntPtr image, int processorId, IntPtr hPlane) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AlphaBitmapReturn(IntPtr image, int processorId, out IntPtr hPlane, out IntPtr unusedTransparentColor) { hPlane = IntPtr.Zero; unusedTransparentColor = IntPtr.Zero; return (Result)Engine.CheckLicense(); }
        internal static Result IX_AlphaFill(IntPtr image, int processorId, byte alphaValue) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AlphaFlatten(IntPtr image, int processorId, int nColor) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AlphaGet(IntPtr image, int processorId, int x, int y, out byte pAlphaValue) { pAlphaValue = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_AlphaInvert(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AlphaRemove(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AlphaSet(IntPtr image, int processorId, int x, int y, byte alphaValue) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_ApplyGrayscaleMedical(IntPtr image, int processorId, ref MedicalData medical, ref LookupTableData lookupTable, ref object modality_table, int modality_table_size, ref LookupTableData lookupTable2, ref object voi_table, int voi_table_size) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_ApplyGrayscaleStandard(IntPtr image, int processorId, int brightness, int contrast) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Area(int processorId, bool bAreaEnabled, int x, int y, int width, int height) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AutoBinarize(IntPtr image, int processorId, out BinarizeMode mode, out int lowThreshold, out int highThreshold, out int gridAngle, out int gridPitch, out int eccentricity, out int lceFactor, out BinarizeBlur blur) { mode = default(BinarizeMode); lowThreshold = 0; highThreshold = 0; gridAngle = 0; gridPitch = 0; eccentricity = 0; lceFactor = 0; blur = default(BinarizeBlur); return (Result)Engine.CheckLicense(); }
        internal static Result IX_AutoBinarize2(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AutoColorBalance(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AutoContrast(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AutoCrop(IntPtr image, int processorId, float percentCrop, Point border) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AutoLevel(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AutoLightness(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_AutoRemoveRedeye(IntPtr image, int processorId, RedeyeShade eyeShade, RedeyeGlare eyeGlare, bool bUseRedeyeRectangles) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Binarize(IntPtr image, int processorId, BinarizeMode mode, int lowThreshold, int highThreshold, int gridAngle, int gridPitch, int eccentricity, int lceFactor, BinarizeBlur blur) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Blend(IntPtr image, int processorId, int blendPercent) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Blur(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Brightness(IntPtr image, int processorId, short intensity) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Buttonize(IntPtr image, int processorId, ButtonStyle style, int bevelWidth, int bevelIntensity) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_CadClose(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_CadOpen(IntPtr image, string filename) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_CadOpenWithOptions(IntPtr image, string filename, ref InternetOptionsData internetOptions, ref LoadOptionsData loadOptions, ref LoadOptionsCadData loadOptionsCad) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_CadView(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_CadViewWithOptions(IntPtr image, ref LoadOptionsData loadOptions, ref LoadOptionsCadData loadOptionsCad) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_CALSAddTag(IntPtr image, string calsId, string calsData) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_CALSDeleteAllTag(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_CALSFirstTag(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_CALSGetCurrentTag(IntPtr image, out string calsId, out string calsData) { calsId = null; calsData = null; return (Result)Engine.CheckLicense(); }
        internal static Result IX_CALSNextTag(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Cancel(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static bool IX_CloseCadData(IntPtr cadData) { Engine.CheckLicense(); return false; }
        internal static Result IX_ColorCount(IntPtr image, int processorId, int color, ref uint pColorCount) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_ColorDepth(IntPtr image, int processorId, int bitsPerPixel, PaletteType paletteType, DitherType ditherType) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_ColorJoin(IntPtr image, int processorId, JoinType nJoinType, int width, int height, int stride, IntPtr ptr1, IntPtr ptr2, IntPtr ptr3, IntPtr ptr4) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_ColorJoinHandle(IntPtr image, int processorId, JoinType nJoinType, IntPtr hPlane1, IntPtr hPlane2, IntPtr hPlane3, IntPtr hPlane4) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_ColorSeparation(IntPtr image, int processorId, SeparationType enumIPSeparationType, out IntPtr hPlane1, out IntPtr hPlane2, out IntPtr hPlane3, out IntPtr hPlane4) { hPlane1 = IntPtr.Zero; hPlane2 = IntPtr.Zero; hPlane3 = IntPtr.Zero; hPlane4 = IntPtr.Zero; return (Result)Engine.CheckLicense(); }
        internal static Result IX_CompactFile(IntPtr image, string srcFileName, string dstFileName) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_ContextMenuClose(IntPtr view) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_ContextMenuOpen(IntPtr view) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Contrast(IntPtr image, int processorId, short intensity) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_CopyImage(IntPtr image, IntPtr image2) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_CreateImage(IntPtr image, int width, int height, int bitsPerPixel, int color, ref ResolutionData resolution, bool flag) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_CreateImageBuffer(IntPtr worker, out int imageId, out IntPtr image) { imageId = 0; image = IntPtr.Zero; return (Result)Engine.CheckLicense(); }
        internal static Result IX_Crop(IntPtr image, int processorId, ProcessorRect rect) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_CropBorder(IntPtr image, int processorId, float percentToCrop, CropType cropType) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DeleteAllRedeyeRectangles(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DeleteAllTags(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DeleteImageBuffer(int imageId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DeletePage(IntPtr image, string filename, int pageNumber) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DeletePages(IntPtr image, string filename, int pageNumber, int numberOfPages) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Deskew(IntPtr image, int processorId, DeskewType deskewType) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Despeckle(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Diffuse(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Dilate(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DisposeGDIResource(IntPtr hbitmap) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DisposeHDIB(IntPtr hdib) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DisposeImageBuffer(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DocumentBlankPageDetect(IntPtr image, int processorId, int margin, int margin2, int margin3, int margin4, int minObjectDimension, int gapFill, bool ignoreBorder) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DocumentBlobRemoval(IntPtr image, int processorId, Rectangle area, int minPixelCount, int maxPixelCount, short minDensity) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DocumentBorderCrop(IntPtr image, int processorId, bool flag) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DocumentDeskew(IntPtr image, int processorId, double minimumAngle, short minimumConfidence, int iPadColor, bool maintainOriginalSize, short quality) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DocumentDespeckle(IntPtr image, int processorId, short speckWidth, short speckHeight) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DocumentDilate(IntPtr image, int processorId, short amount, EnhancementDirection direction) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DocumentErode(IntPtr image, int processorId, short amount, EnhancementDirection direction) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DocumentLineRemoval(IntPtr image, int processorId, int minLength, short maxThickness, double minAspectRatio, short maxGap, short maxCharRepairSize) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DocumentShear(IntPtr image, int processorId, double shearAngle, int padColor, ShearType shearType) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_DocumentZoomSmooth(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Emboss(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Equalize(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Erode(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_FirstTag(IntPtr image, byte level) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Flip(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Gamma(IntPtr image, int processorId, float gamma) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetDebug(IntPtr worker, out bool debug) { debug = false; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetDebugLogFile(IntPtr worker, out IntPtr debugLogFilePtr) { debugLogFilePtr = IntPtr.Zero; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetDib(IntPtr image, out IntPtr hdib, int method) { hdib = IntPtr.Zero; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetErrorLevel(IntPtr worker, out DebugErrorLevel debugErrorLevel) { debugErrorLevel = default(DebugErrorLevel); return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetEventData(IntPtr lParam, out EventData @event) { @event = default(EventData); return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetHBitmap(IntPtr image, out IntPtr hbitmap, bool release) { hbitmap = IntPtr.Zero; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetImageAutoInvalidate(IntPtr image, out bool doAutoInvalidate) { doAutoInvalidate = false; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetImageDescription(IntPtr image, ref ImageXDataStructure imageX) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetIPArea(int processorId, out bool bAreaEnabled) { bAreaEnabled = false; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetIPBlankPageDetected(IntPtr image, int processorId, out bool blank) { blank = false; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetIPConfidence(IntPtr image, int processorId, out short pConfidence) { pConfidence = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetIPCountOfLinesFound(IntPtr image, int processorId, out int lines) { lines = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetIPCountOfObjectsFound(IntPtr image, int processorId, out int objects) { objects = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetIPCountOfSpecsFound(IntPtr image, int processorId, out int specs) { specs = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetIPImageWasModified(IntPtr image, int processorId, out bool imageModified) { imageModified = false; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetIPRotationAngle(IntPtr image, int processorId, out double actualRotationAngle) { actualRotationAngle = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetIPVariation(IntPtr image, int processorId, out short pVariation) { pVariation = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetJpegCmt(IntPtr image, int index, out IntPtr bufferPointer) { bufferPointer = IntPtr.Zero; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetJpgCmtCount(IntPtr image, out int commentcount) { commentcount = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetNumberPaletteEntries(IntPtr image, out int numberPaletteEntries) { numberPaletteEntries = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetPages(IntPtr image, out int pagesCount) { pagesCount = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetPaletteColor(IntPtr image, int index, out int wnColor) { wnColor = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetProcessorProgressPercent(int processorId, out int progressPercent) { progressPercent = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetProgressPercent(IntPtr worker, out int progress) { progress = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetRedeyeRectangle(IntPtr image, int processorId, int index, out int left, out int top, out int width, out int height, out int confidence) { left = 0; top = 0; width = 0; height = 0; confidence = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetRedeyeTotalCount(IntPtr image, int processorId, out int num) { num = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetResolution(IntPtr image, out ResolutionData resolution) { resolution = default(ResolutionData); return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetRgnEnabled(int processorId, out bool bRgnEnabled) { bRgnEnabled = false; return (Result)Engine.CheckLicense(); }
        internal static Result IX_GetTagDataPtr(IntPtr image, out object data) { data = null; return (Result)Engine.CheckLicense(); }
        internal static int IX_GetTagNumber(IntPtr image) { Engine.CheckLicense(); return 0; }
        internal static short IX_GetTagType(IntPtr image) { Engine.CheckLicense(); return 0; }
        internal static Result IX_GetUndoEnabled(IntPtr image, out bool doUndo) { doUndo = false; return (Result)Engine.CheckLicense(); }
        internal static Result IX_InsertPage(IntPtr image, string srcFileName, string dstFileName, int pageNumber) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_InsertPages(IntPtr image, string sourceFileName, int sourcePageNumber, int numberOfPages, string destinationFileName, int destinationPageNumber) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_InvalidateImageBuffer(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_IPLicenseCheck(IntPtr worker, bool professionalEdition) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_IPTCAddDataSet(IntPtr image, byte record, byte dataSet, int dataSetType, int dataSetLength, object dataField) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_IPTCDeleteAllDataSet(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_IPTCFirstDataSet(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_IPTCGetDataSet(IntPtr image, out byte record, out byte dataSet, out int dataSetType, out int dataSetLength, out object dataField) { record = 0; dataSet = 0; dataSetType = 0; dataSetLength = 0; dataField = null; return (Result)Engine.CheckLicense(); }
        internal static Result IX_IPTCNextDataSet(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static bool IX_IsMessageFromTouch() { Engine.CheckLicense(); return false; }
        internal static bool IX_IsNotateInEditModeAndIsInputKey(IntPtr view, int keyData) { Engine.CheckLicense(); return false; }
        internal static bool IX_IsPrinterHdc(IntPtr hdc) { Engine.CheckLicense(); return false; }
        internal static Result IX_JpegCmtAdd(IntPtr image, int index, string comment) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_JpegCmtDelete(IntPtr image, int index) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_LoadBitmap(IntPtr image, IntPtr scan0, int height, int width, int stride, int bitsPerPixel, int[] paletteLevels, int numberEntries) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_LoadBuffer(IntPtr image, byte[] streamBuffer, int length, int pageNumber) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_LoadBufferWithOptions(IntPtr image, byte[] streamBuffer, int length, int pageNumber, ref LoadOptionsData loadOptions, ref LoadOptionsJpegData loadOptionsJpeg, ref LoadOptionsMetafileData loadOptionsMetafile, ref LoadOptionsPdfData loadOptionsPdf, ref LoadOptionsPicData loadOptionsPic, ref LoadOptionsRawData loadOptionsRaw, ref LoadOptionsTiffData loadOptionsTiff, ref LoadOptionsJbig2Data loadOptionsJbig2, ref LoadOptionsCadData loadOptionsCad, ref LoadOptionsJpegXRData loadOptionsJpegXR, ref LoadOptionsCameraRawData loadOptionsCameraRaw) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_LoadFile(IntPtr image, string filename, int pageNumber) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_LoadFileWithOptions(IntPtr image, string filename, int pageNumber, ref InternetOptionsData internetOptions, ref LoadOptionsData loadOptions, ref LoadOptionsJpegData loadOptionsJpeg, ref LoadOptionsMetafileData loadOptionsMetafile, ref LoadOptionsPdfData loadOptionsPdf, ref LoadOptionsPicData loadOptionsPic, ref LoadOptionsRawData loadOptionsRaw, ref LoadOptionsTiffData loadOptionsTiff, ref LoadOptionsJbig2Data loadOptionsJbig2, ref LoadOptionsCadData loadOptionsCad, ref LoadOptionsJpegXRData loadOptionsJpegXR, ref LoadOptionsCameraRawData loadOptionsCameraRaw) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_LoadFromCallback(IntPtr image, int pageNumber) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_LoadFromCallbackWithOptions(IntPtr image, int pageNumber, ref LoadOptionsData loadOptions, ref LoadOptionsJpegData loadOptionsJpeg, ref LoadOptionsMetafileData loadOptionsMetafile, ref LoadOptionsPdfData loadOptionsPdf, ref LoadOptionsPicData loadOptionsPic, ref LoadOptionsRawData loadOptionsRaw, ref LoadOptionsTiffData loadOptionsTiff, ref LoadOptionsJbig2Data loadOptionsJbig2, ref LoadOptionsCadData loadOptionsCad, ref LoadOptionsJpegXRData loadOptionsJpegXR, ref LoadOptionsCameraRawData loadOptionsCameraRaw) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_LoadHBitmap(IntPtr image, IntPtr hbitmap, IntPtr hpalette) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_LoadHDib(IntPtr image, IntPtr hdib, int expects) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_LockBuffer(IntPtr hGlobal, out IntPtr source, out int bytesToCopy) { source = IntPtr.Zero; bytesToCopy = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_Matrix(IntPtr image, int processorId, short[] nIPMatrixV, short nIPMatrixD, short nIPMatrixI) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Median(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Merge(IntPtr image, IntPtr image2, int processorId, MergeSize mergeSize, MergeStyle mergeStyle, bool transparent, int transparentColor, int mergePercentHigh, int mergePercentLow) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_MetaGetPicList(IntPtr image, string filename, int pageNumber) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_MetaSetPicList(IntPtr image, string filename, int pageNumber) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Mirror(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_MODCAAddTag(IntPtr image, int modcaId, int modcaDataLength, object modcaDataField) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_MODCADeleteAllTag(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_MODCAFirstTag(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_MODCAGetCurrentTag(IntPtr image, out int modcaId, out int modcaDataLength, out object modcaDataField) { modcaId = 0; modcaDataLength = 0; modcaDataField = null; return (Result)Engine.CheckLicense(); }
        internal static Result IX_MODCANextTag(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Mosaic(IntPtr image, int processorId, int blockSize) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_MotionBlur(IntPtr image, int processorId, int intensity, int velocityX, int velocityY) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Negate(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_NewCadObject(int layercount, int layoutcount, int currentLayout, int currentLayer, int cadVersion, int cadFileType, int cadUnit, ref SafeCadHandle cadHandle) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_NextTag(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Noise(IntPtr image, int processorId, int frequency, int intensity) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_NumPages(IntPtr worker, string fileName, out int numPages) { numPages = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_Outline(IntPtr image, int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Parabolic(IntPtr image, int processorId, ParabolicType type) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Perspective(IntPtr image, int processorId, PerspectiveType perspectiveType, int percent) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Pinch(IntPtr image, int processorId, int intensity) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_PolynomialWarp(IntPtr image, int processorId, Point boundingPoint1, Point boundingPoint2, Point boundingPoint3, Point boundingPoint4) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Posterize(IntPtr image, int processorId, int numberOfLevels) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_ProcessorDelete(int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_ProcessorInit(out int processorId, IntPtr worker) { processorId = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_QueryBufferPtr(IntPtr worker, byte[] buffer, int length, int pageNumber, ref ImageXDataStructure imageX, ref LoadOptionsData loadOptions, ref SafeCadHandle cadHandle) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_QueryCadFormat(IntPtr cadHandle, out int cadFileType, out int cadVersion, out int layercount, out int layoutcount, out int currentLayout) { cadFileType = 0; cadVersion = 0; layercount = 0; layoutcount = 0; currentLayout = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_QueryCadLayer(IntPtr cadHandle, int layerIndex, out string name, out string desc, out bool frozen, out bool inUse, out bool locked, out bool plot, out bool layerOn) { name = null; desc = null; frozen = false; inUse = false; locked = false; plot = false; layerOn = false; return (Result)Engine.CheckLicense(); }
        internal static Result IX_QueryCadLayout(IntPtr cadHandle, int layoutIndex, out string name, out double width, out double height, out int unit) { name = null; width = 0; height = 0; unit = 0; return (Result)Engine.CheckLicense(); }
        internal static Result IX_QueryFile(IntPtr worker, string filename, int pageNumber, ref ImageXDataStructure imageX, ref LoadOptionsData loadOptions, ref SafeCadHandle cadHandle) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_RegisterImageBufferChangedDelegate(IntPtr image, IntPtr imageChangedDelegate) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_RegisterImageBufferEventDelegate(IntPtr image, IntPtr eventsDelegate) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_RegisterProcessorEventDelegate(int processorId, Processor.ProcessorEventsDelegate eventsDelegate) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_RegisterViewDelegate(IntPtr view, ImageXView.ImageXViewEventsDelegate eventsDelegate) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_ReleaseImageBufferDelegates(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_ReleaseProcessorEventDelegate(int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_RemoveDust(IntPtr image, int processorId, int defectThreshold, int defectFilterAdjustment, int defectSmoothingAdjustment, DefectType defectType) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_RemoveRedeye(IntPtr image, int processorId, RedeyePrecision precision, RedeyeShade eyeShade, RedeyeGlare eyeGlare) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_RemoveScratches(IntPtr image, int processorId, Point scratchStartingPoint, Point scratchEndingPoint, int scratchLineWidth, int scratchThreshold, int scratchFilterAdjustment, int scratchSmoothingAdjustment, DefectType scratchType) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_ReplaceColors(IntPtr image, int processorId, int fromClr, int toClr, int replacementClr) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Resize(IntPtr image, int processorId, Size newSize, ResizeType resizeType, bool scaleResizeToGray, bool scaleResizePreserveBlack) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_RGBColorCount(IntPtr image, int processorId, int[] redCounts, int[] greenCounts, int[] blueCounts) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_RgnAddPoint(int processorId, int x, int y) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_RgnCreate(int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_RgnCreateFromRect(int processorId, ProcessorRect rcBoundingArea, RegionType regionType) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_RgnDelete(int processorId) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Ripple(IntPtr image, int processorId, int frequency, int intensity, RippleDirection direction) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Rotate(IntPtr image, int processorId, double rotationAngle) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SaveFile(IntPtr image, string filename, ref SaveOptionsAnnotationsData saveOptionsAnnotations) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SaveFileWithOptions(IntPtr image, string filename, ref InternetOptionsData internetOptions, ref SaveOptionsData saveOptions, ref SaveOptionsAnnotationsData saveOptionsAnnotations, ref SaveOptionsExifData saveOptionsExif, ref SaveOptionsGifData saveOptionsGif, ref SaveOptionsJlsData saveOptionsJls, ref SaveOptionsJp2Data saveOptionsJp2, ref SaveOptionsJpegData saveOptionsJpeg, ref SaveOptionsLjpData saveOptionsLjp, ref SaveOptionsPdfData saveOptionsPdf, ref SaveOptionsPngData saveOptionsPng, ref SaveOptionsTiffData saveOptionsTiff, ref SaveOptionsWsqData saveOptionsWsq, ref SaveOptionsJbig2Data saveOptionsJbig2, ref SaveOptionsPicData saveOptionsPic, ref SaveOptionsDcxData saveOptionsDcx, ref SaveOptionsIconData saveOptionsIcon, ref SaveOptionsJpegXRData saveOptionsJpegXR, ref SaveOptionsModcaData saveOptionsModca, ref SaveOptionsBmpData saveOptionsBmp) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetBackGroundColor(int processorId, int value) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetCadLayer(IntPtr cadHandle, int index, string layerName, string layerDescription, bool frozen, bool inUse, bool locked, bool plottable, bool layerOn) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetCadLayout(IntPtr cadHandle, int index, string name, double width, double height) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetContextMenuEnabled(IntPtr view, bool flag) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetContrastMethod(int processorId, ContrastMethod value) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetDebug(IntPtr worker, bool value) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetDebugLogFile(IntPtr worker, string value) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetErrorLevel(IntPtr worker, DebugErrorLevel value) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetHBitmap(IntPtr image, IntPtr currentHbitmap, IntPtr currentHpalette) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetImageAutoInvalidate(IntPtr image, bool value) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetImageStatusEnabled(IntPtr worker, bool enable) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetIPArea(int processorId, bool bAreaEnabled) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetLogPaletteFile(int processorId, IntPtr logPalette) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetPaletteColor(IntPtr image, int index, int wnColor) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetProcessorProgressEnabled(int processorId, bool enable) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetProcessorProgressPercent(int processorId, int value) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetProgressEnabled(IntPtr worker, bool enable) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetProgressPercent(IntPtr worker, int value) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetResolution(IntPtr image, ref ResolutionData resolution) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetRgnEnabled(int processorId, bool value) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_SetUndoEnabled(IntPtr image, bool value) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Sharpen(IntPtr image, int processorId, int intensity, SharpenFilter filter) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Soften(IntPtr image, int processorId, int intensity, SoftenFilter filter) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Solarize(IntPtr image, int processorId, int threshold) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Swirl(IntPtr image, int processorId, double degrees) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Tile(IntPtr image, int processorId, Size tileSize) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Twist(IntPtr image, int processorId, int blockSize, TwistRotation rotation) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Undo(IntPtr image) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_UniqueColors(IntPtr image, int processorId, ref uint pColorsUnique) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_UnlockAndFreeBuffer(IntPtr hGlobal) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_Unsharpen(IntPtr image, int processorId, int intensity, UnsharpenFilter filter) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_UpdateHorizontalScrollProperties(IntPtr view, ref ScrollPropertiesStructure horizontalScrollProperties) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_UpdateVerticalScrollProperties(IntPtr view, ref ScrollPropertiesStructure verticalScrollProperties) { return (Result)Engine.CheckLicense(); }
        internal static Result IX_ViewInitialize(out IntPtr view, IntPtr worker, bool flag) { view = IntPtr.Zero; return (Result)Engine.CheckLicense(); }
        internal static Result IX_WriteCallbackData(IntPtr image, byte[] streamBuffer, int bytesRead) { return (Result)Engine.CheckLicense(); }
        internal static void PS_Capture(IntPtr view) { Engine.CheckLicense(); }
        internal static void PS_CaptureWindow(IntPtr view, IntPtr hWnd, int x, int y, int width, int height) { Engine.CheckLicense(); }
        internal static void PS_CaptureWindowReq(IntPtr view, IntPtr hWnd) { Engine.CheckLicense(); }
        internal static void PS_Copy(IntPtr view) { Engine.CheckLicense(); }
        internal static Result PS_Destroy(IntPtr view) { return (Result)Engine.CheckLicense(); }
        internal static void PS_DestroyWindow(IntPtr view, bool flag) { Engine.CheckLicense(); }
        internal static Result PS_DrawdotNet(IntPtr view, IntPtr hDC, ref Rectangle clientRect, ref Rectangle clipRect, bool fErase) { return (Result)Engine.CheckLicense(); }
        internal static short PS_GetAlignH(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static short PS_GetAlignV(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static int PS_GetAspectX(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static int PS_GetAspectY(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static short PS_GetAutoSize(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static short PS_GetBorderType(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static void PS_GetCursorPos(IntPtr view, out int x, out int y) { x = 0; y = 0; Engine.CheckLicense(); }
        internal static void PS_GetDIBCursorPos(IntPtr view, out int x, out int y) { x = 0; y = 0; Engine.CheckLicense(); }
        internal static short PS_GetDisplayMode(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static bool PS_GetICMEnabled(IntPtr view) { Engine.CheckLicense(); return false; }
        internal static bool PS_GetICMProofingEnabled(IntPtr view) { Engine.CheckLicense(); return false; }
        internal static int PS_GetMaxHeight(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static int PS_GetMaxWidth(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static short PS_GetMEDPhotometricInterpretation(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static double PS_GetMEDRescaleIntercept(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static double PS_GetMEDRescaleSlope(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static double PS_GetMEDWindowCenter(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static double PS_GetMEDWindowWidth(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static int PS_GetMinHeight(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static int PS_GetMinWidth(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static void PS_GetMonitorProfileName(IntPtr view, out IntPtr monitorProfileNamePtr) { monitorProfileNamePtr = IntPtr.Zero; Engine.CheckLicense(); }
        internal static void PS_GetMouseWheelCapture(IntPtr view, out bool mouseWheelCapture) { mouseWheelCapture = false; Engine.CheckLicense(); }
        internal static PaletteType PS_GetPalette(IntPtr view) { Engine.CheckLicense(); return default(PaletteType); }
        internal static IntPtr PS_GetPFileName(IntPtr view) { Engine.CheckLicense(); return IntPtr.Zero; }
        internal static int PS_GetPixelColor(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static int PS_GetPRGBColors(IntPtr view, short index) { Engine.CheckLicense(); return 0; }
        internal static void PS_GetPrinterProfileName(IntPtr view, out IntPtr printerProfileNamePtr) { printerProfileNamePtr = IntPtr.Zero; Engine.CheckLicense(); }
        internal static RenderIntent PS_GetRenderIntent(IntPtr view) { Engine.CheckLicense(); return default(RenderIntent); }
        internal static bool PS_GetRequireToolbar(IntPtr view) { Engine.CheckLicense(); return false; }
        internal static short PS_GetScrollBars(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static int PS_GetScrollX(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static int PS_GetScrollY(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static void PS_GetTargetProfileName(IntPtr view, out IntPtr targetProfileNamePtr) { targetProfileNamePtr = IntPtr.Zero; Engine.CheckLicense(); }
        internal static Tool PS_GetTool(IntPtr view, int mouseButton, short shiftKey) { Engine.CheckLicense(); return default(Tool); }
        internal static Tool PS_GetToolActive(IntPtr view) { Engine.CheckLicense(); return default(Tool); }
        internal static int PS_GetToolAttribute(IntPtr view, Tool tool, ToolAttribute toolAttribute) { Engine.CheckLicense(); return 0; }
        internal static bool PS_GetToolbarEnabled(IntPtr view) { Engine.CheckLicense(); return false; }
        internal static int PS_GetToolbarHeight(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static bool PS_GetToolbarLargeIcons(IntPtr view) { Engine.CheckLicense(); return false; }
        internal static bool PS_GetToolbarSmallIcons(IntPtr view) { Engine.CheckLicense(); return false; }
        internal static bool PS_GetToolbarVisible(IntPtr view) { Engine.CheckLicense(); return false; }
        internal static int PS_GetToolbarWidth(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static bool PS_GetUpdate(IntPtr view) { Engine.CheckLicense(); return false; }
        internal static bool PS_GetViewAlphaBlend(IntPtr view) { Engine.CheckLicense(); return false; }
        internal static bool PS_GetViewAntialias(IntPtr view) { Engine.CheckLicense(); return false; }
        internal static int PS_GetViewBrightness(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static int PS_GetViewContrast(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static void PS_GetViewCropRectangle(IntPtr view, out Rectangle clipRectangle) { clipRectangle = default(Rectangle); Engine.CheckLicense(); }
        internal static bool PS_GetViewDithered(IntPtr view) { Engine.CheckLicense(); return false; }
        internal static GrayMode PS_GetViewGrayMode(IntPtr view) { Engine.CheckLicense(); return default(GrayMode); }
        internal static bool PS_GetViewPreserveBlack(IntPtr view) { Engine.CheckLicense(); return false; }
        internal static bool PS_GetViewProgressive(IntPtr view) { Engine.CheckLicense(); return false; }
        internal static RefreshMode PS_GetViewRefresh(IntPtr view) { Engine.CheckLicense(); return default(RefreshMode); }
        internal static bool PS_GetViewSmoothing(IntPtr view) { Engine.CheckLicense(); return false; }
        internal static double PS_GetZoomFactor(IntPtr view) { Engine.CheckLicense(); return 0; }
        internal static int PS_HandleWindowMsg(IntPtr view, IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam) { Engine.CheckLicense(); return 0; }
        internal static IntPtr PS_HWnd(IntPtr view) { Engine.CheckLicense(); return IntPtr.Zero; }
        internal static void PS_InitAmbientUserMode(IntPtr view, bool bUserMode) { Engine.CheckLicense(); }
        internal static bool PS_IsMousePointerBuiltin(IntPtr view, MousePointer mousePointer) { Engine.CheckLicense(); return false; }
        internal static void PS_MenuAddItem(IntPtr view, Menu toolbar, Tool tool, int topMenuId, int subMenuId, string menuText, int user1, int user2) { Engine.CheckLicense(); }
        internal static bool PS_MenuChangeItem(IntPtr view, Menu toolbar, Tool tool, int topMenuId, int subMenuId, string menuText) { Engine.CheckLicense(); return false; }
        internal static bool PS_MenuDeleteItem(IntPtr view, Menu toolbar, Tool tool, int topMenuId, int subMenuId) { Engine.CheckLicense(); return false; }
        internal static bool PS_MenuGetEnabled(IntPtr view, Menu toolbar, Tool tool) { Engine.CheckLicense(); return false; }
        internal static void PS_MenuGetFirstItemID(IntPtr view, Menu toolbar, Tool tool, out int topMenuId, out int subMenuId) { topMenuId = 0; subMenuId = 0; Engine.CheckLicense(); }
        internal static void PS_MenuGetItem(IntPtr view, Menu toolbar, Tool tool, int topMenuId, int subMenuId, out string retVal) { retVal = null; Engine.CheckLicense(); }
        internal static bool PS_MenuGetItemChecked(IntPtr view, Menu toolbar, Tool tool, int topMenuId, int subMenuId) { Engine.CheckLicense(); return false; }
        internal static bool PS_MenuGetItemEnabled(IntPtr view, Menu toolbar, Tool tool, int topMenuId, int subMenuId) { Engine.CheckLicense(); return false; }
        internal static bool PS_MenuGetItemVisible(IntPtr view, Menu toolbar, Tool tool, int topMenuId, int subMenuId) { Engine.CheckLicense(); return false; }
        internal static void PS_MenuGetNextItemID(IntPtr view, Menu toolbar, Tool tool, out int topMenuId, out int subMenuId) { topMenuId = 0; subMenuId = 0; Engine.CheckLicense(); }
        internal static void PS_MenuSetEnabled(IntPtr view, Menu toolbar, Tool tool, bool enabled) { Engine.CheckLicense(); }
        internal static void PS_MenuSetItemChecked(IntPtr view, Menu toolbar, Tool tool, int topMenuId, int subMenuId, bool isChecked, bool exclusive) { Engine.CheckLicense(); }
        internal static void PS_MenuSetItemEnabled(IntPtr view, Menu toolbar, Tool tool, int topMenuId, int subMenuId, bool enabled, bool exclusive) { Engine.CheckLicense(); }
        internal static void PS_MenuSetItemVisible(IntPtr view, Menu toolbar, Tool tool, int topMenuId, int subMenuId, bool visible, bool exclusive) { Engine.CheckLicense(); }
        internal static void PS_Paste(IntPtr view) { Engine.CheckLicense(); }
        internal static Result PS_PrintImage(IntPtr view, IntPtr hdc, float x, float y, float width, float height, GraphicsUnit graphicsUnit, PrintType printType, double factor) { return (Result)Engine.CheckLicense(); }
        internal static int PS_ResizeForDraw(IntPtr view, IntPtr hWnd, ref ScrollPropertiesStructure verticalScrollProperties, ref ScrollPropertiesStructure horizontalScrollProperties) { Engine.CheckLicense(); return 0; }
        internal static void PS_RgnAddPoint(IntPtr view, int x, int y) { Engine.CheckLicense(); }
        internal static void PS_RgnCreate(IntPtr view) { Engine.CheckLicense(); }
        internal static void PS_RgnCreateSprite(IntPtr view) { Engine.CheckLicense(); }
        internal static void PS_RgnDeleteSprite(IntPtr view) { Engine.CheckLicense(); }
        internal static void PS_RgnMoveSprite(IntPtr view, int x, int y) { Engine.CheckLicense(); }
        internal static void PS_RgnPasteSprite(IntPtr view, int x, int y) { Engine.CheckLicense(); }
        internal static void PS_SetAlignH(IntPtr view, short value) { Engine.CheckLicense(); }
        internal static void PS_SetAlignV(IntPtr view, short value) { Engine.CheckLicense(); }
        internal static void PS_SetAspectX(IntPtr view, int value) { Engine.CheckLicense(); }
        internal static void PS_SetAspectY(IntPtr view, int value) { Engine.CheckLicense(); }
        internal static void PS_SetAutoClose(IntPtr view, bool flag) { Engine.CheckLicense(); }
        internal static void PS_SetAutoSize(IntPtr view, short value) { Engine.CheckLicense(); }
        internal static void PS_SetBackColor(IntPtr view, int color) { Engine.CheckLicense(); }
        internal static void PS_SetBorderType(IntPtr view, short borderType) { Engine.CheckLicense(); }
        internal static void PS_SetClipboardFormat(IntPtr view, ClipboardFormat format) { Engine.CheckLicense(); }
        internal static void PS_SetCustomMousePointer(IntPtr view, MousePointer mousePointer, IntPtr cursorHandle) { Engine.CheckLicense(); }
        internal static void PS_SetDisplayMode(IntPtr view, short value) { Engine.CheckLicense(); }
        internal static void PS_SetEventEnabled(IntPtr view, EventId autoSizeChanged, bool bEnabled) { Engine.CheckLicense(); }
        internal static void PS_SetICMEnabled(IntPtr view, bool value) { Engine.CheckLicense(); }
        internal static void PS_SetICMProofingEnabled(IntPtr view, bool value) { Engine.CheckLicense(); }
        internal static void PS_SetMaxHeight(IntPtr view, int height) { Engine.CheckLicense(); }
        internal static void PS_SetMaxWidth(IntPtr view, int width) { Engine.CheckLicense(); }
        internal static void PS_SetMEDModalityLUT(IntPtr view, ref object tableBase, int tableLength, int firstValueMapped, int numberOfBits) { Engine.CheckLicense(); }
        internal static void PS_SetMEDModalityLUTEnabled(IntPtr view, bool enabled) { Engine.CheckLicense(); }
        internal static void PS_SetMEDPhotometricInterpretation(IntPtr view, short photometricInterpretation) { Engine.CheckLicense(); }
        internal static void PS_SetMEDRescaleIntercept(IntPtr view, double rescaleIntercept) { Engine.CheckLicense(); }
        internal static void PS_SetMEDRescaleSlope(IntPtr view, double rescaleSlope) { Engine.CheckLicense(); }
        internal static void PS_SetMEDValuesOfInterestLUT(IntPtr view, ref object tableBase, int tableLength, int firstValueMapped, int numberOfBits) { Engine.CheckLicense(); }
        internal static void PS_SetMEDValuesOfInterestLUTEnabled(IntPtr view, bool enabled) { Engine.CheckLicense(); }
        internal static void PS_SetMEDWindowCenter(IntPtr view, double windowCenter) { Engine.CheckLicense(); }
        internal static void PS_SetMEDWindowWidth(IntPtr view, double windowWidth) { Engine.CheckLicense(); }
        internal static void PS_SetMinHeight(IntPtr view, int height) { Engine.CheckLicense(); }
        internal static void PS_SetMinWidth(IntPtr view, int width) { Engine.CheckLicense(); }
        internal static void PS_SetMonitorProfileName(IntPtr view, string value) { Engine.CheckLicense(); }
        internal static void PS_SetMouseWheelCapture(IntPtr view, bool value) { Engine.CheckLicense(); }
        internal static void PS_SetPalette(IntPtr view, PaletteType value) { Engine.CheckLicense(); }
        internal static void PS_SetPFileName(IntPtr view, string value) { Engine.CheckLicense(); }
        internal static void PS_SetPRGBColors(IntPtr view, short index, int win32Color) { Engine.CheckLicense(); }
        internal static void PS_SetPrinterProfileName(IntPtr view, string value) { Engine.CheckLicense(); }
        internal static void PS_SetProcessBufferID(IntPtr view, int requestedImageId) { Engine.CheckLicense(); }
        internal static void PS_SetRenderIntent(IntPtr view, RenderIntent value) { Engine.CheckLicense(); }
        internal static void PS_SetRequireToolbar(IntPtr view, bool value) { Engine.CheckLicense(); }
        internal static void PS_SetScrollBarLargeChangeH(IntPtr view, int largeChange) { Engine.CheckLicense(); }
        internal static void PS_SetScrollBarLargeChangeV(IntPtr view, int largeChange) { Engine.CheckLicense(); }
        internal static Result PS_SetScrollBars(IntPtr view, short scrollBars) { return (Result)Engine.CheckLicense(); }
        internal static void PS_SetScrollBarSmallChangeH(IntPtr view, int smallChange) { Engine.CheckLicense(); }
        internal static void PS_SetScrollBarSmallChangeV(IntPtr view, int smallChange) { Engine.CheckLicense(); }
        internal static void PS_SetScrollX(IntPtr view, int x) { Engine.CheckLicense(); }
        internal static void PS_SetScrollY(IntPtr view, int y) { Engine.CheckLicense(); }
        internal static void PS_SetTargetProfileName(IntPtr view, string value) { Engine.CheckLicense(); }
        internal static void PS_SetTool(IntPtr view, Tool tool, int mouseButton, short shiftKey) { Engine.CheckLicense(); }
        internal static void PS_SetToolAttribute(IntPtr view, Tool tool, ToolAttribute toolAttribute, int newValue) { Engine.CheckLicense(); }
        internal static void PS_SetToolbarEnabled(IntPtr view, bool value) { Engine.CheckLicense(); }
        internal static void PS_SetToolbarHeight(IntPtr view, int value) { Engine.CheckLicense(); }
        internal static void PS_SetToolbarLargeIcons(IntPtr view, bool flag) { Engine.CheckLicense(); }
        internal static void PS_SetToolbarSmallIcons(IntPtr view, bool flag) { Engine.CheckLicense(); }
        internal static void PS_SetToolbarVisible(IntPtr view, bool value) { Engine.CheckLicense(); }
        internal static void PS_SetToolbarWidth(IntPtr view, int value) { Engine.CheckLicense(); }
        internal static void PS_SetUpdate(IntPtr view, bool value) { Engine.CheckLicense(); }
        internal static void PS_SetViewAlphaBlend(IntPtr view, bool value) { Engine.CheckLicense(); }
        internal static void PS_SetViewAntialias(IntPtr view, bool value) { Engine.CheckLicense(); }
        internal static void PS_SetViewBrightness(IntPtr view, short value) { Engine.CheckLicense(); }
        internal static void PS_SetViewBufferID(IntPtr view, int requestedImageId) { Engine.CheckLicense(); }
        internal static void PS_SetViewContrast(IntPtr view, short value) { Engine.CheckLicense(); }
        internal static void PS_SetViewCropRectangle(IntPtr view, ref Rectangle clipRectangle) { Engine.CheckLicense(); }
        internal static void PS_SetViewDithered(IntPtr view, bool value) { Engine.CheckLicense(); }
        internal static void PS_SetViewGrayMode(IntPtr view, GrayMode value) { Engine.CheckLicense(); }
        internal static void PS_SetViewPreserveBlack(IntPtr view, bool value) { Engine.CheckLicense(); }
        internal static void PS_SetViewProgressive(IntPtr view, bool value) { Engine.CheckLicense(); }
        internal static void PS_SetViewRefresh(IntPtr view, RefreshMode value) { Engine.CheckLicense(); }
        internal static void PS_SetViewSmoothing(IntPtr view, bool value) { Engine.CheckLicense(); }
        internal static Result PS_SetWindow(IntPtr view, IntPtr handle) { return (Result)Engine.CheckLicense(); }
        internal static Result PS_SetZoomFactor(IntPtr view, double value) { return (Result)Engine.CheckLicense(); }
        internal static void PS_ShowImageInfo(IntPtr view, int imageId) { Engine.CheckLicense(); }
        internal static void PS_ToolbarDeleteTool(IntPtr view, Tool tool) { Engine.CheckLicense(); }
        internal static bool PS_ToolbarGetToolEnabled(IntPtr view, Tool tool) { Engine.CheckLicense(); return false; }
        internal static void PS_ToolbarGetToolTip(IntPtr view, Tool tool, out IntPtr p) { p = IntPtr.Zero; Engine.CheckLicense(); }
        internal static bool PS_ToolbarGetToolVisible(IntPtr view, Tool tool) { Engine.CheckLicense(); return false; }
        internal static IntPtr PS_ToolbarHwnd(IntPtr view) { Engine.CheckLicense(); return IntPtr.Zero; }
        internal static void PS_ToolbarSetToolEnabled(IntPtr view, Tool tool, bool enabled) { Engine.CheckLicense(); }
        internal static void PS_ToolbarSetToolTip(IntPtr view, Tool tool, string tipText) { Engine.CheckLicense(); }
        internal static void PS_ToolbarSetToolVisible(IntPtr view, Tool tool, bool visible) { Engine.CheckLicense(); }
        internal static bool PS_ToolIsAttributeSupported(IntPtr view, Tool tool, ToolAttribute attribute) { Engine.CheckLicense(); return false; }
        internal static double PS_TranslateX(IntPtr view, float x, TranslateType translationType) { Engine.CheckLicense(); return 0; }
        internal static double PS_TranslateY(IntPtr view, float y, TranslateType translationType) { Engine.CheckLicense(); return 0; }
        internal static void PS_ZoomToFit(IntPtr view, ZoomToFitType zoomToFitType) { Engine.CheckLicense(); }
    }
}

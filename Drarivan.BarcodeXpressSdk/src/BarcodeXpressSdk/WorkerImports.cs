/*
 * The boundary to the native barcode worker. The worker DLL cannot be had, so each import forwards to the
 * stand-in engine in stubs/BarcodeXpressWorker: creating and destroying the workspace and barcode instances and
 * taking the run-time mode and licence data succeed; every other call meets the engine's licence check, which
 * refuses, and its out parameters come back zeroed.
 */
using System;
using BarcodeXpressWorker;

namespace Drarivan.BarcodeXpressSdk
{
    internal static class WorkerImports
    {
        internal delegate bool DesignRunProc(IntPtr dwID);

        // The stand-in engine is a managed assembly, bound by the runtime: there is no DLL to unpack or free.
        internal static void LoadWorkerDllFromResource() { }
        internal static void UnloadWorkerDll() { }

        internal static int WorkerInitialize(out IntPtr workspaceId, string workspaceName, int controlType, DesignRunProc designRun, IntPtr reserved) { return Engine.Open(out workspaceId); }
        internal static int WorkerInitialize2(IntPtr workspaceId, out IntPtr licenseId) { return Engine.Open(out licenseId); }
        internal static int WorkerInitializeBarcode(IntPtr workspaceId, out IntPtr barcodeId) { return Engine.Open(out barcodeId); }
        internal static int WorkerSetRunTime(IntPtr barcodeId, int runTime) { return Engine.Accept(); }
        internal static int WorkerDestroyBarcode(IntPtr barcodeId) { return Engine.Close(barcodeId); }
        internal static int WorkerDestroyWorkspace(IntPtr workspaceId) { return Engine.Close(workspaceId); }

        internal static int WorkerSetSolutionName(IntPtr barcodeId, string solutionName) { return Engine.Accept(); }
        internal static int WorkerSetSolutionKey(IntPtr barcodeId, uint key1, uint key2, uint key3, uint key4) { return Engine.Accept(); }
        internal static int WorkerSetOEMLicenseKey(IntPtr barcodeId, string oemLicenseKey) { return Engine.Accept(); }
        internal static int WorkerGetEvalMode(IntPtr barcodeId, out int mode) { mode = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetEvalMode(IntPtr barcodeId, EvaluationMode mode) { return Engine.CheckLicense(); }

        internal static int WorkerAnalyzeBarcode(IntPtr barcodeId, IntPtr hdib, out int count) { count = 0; return Engine.CheckLicense(); }
        internal static int WorkerAnalyzeBarcodeBitmap(IntPtr barcodeId, int height, int width, int stride, int wantInverted, IntPtr bits, out int count, int bitsPerPixel, int[] palette, int paletteLength) { count = 0; return Engine.CheckLicense(); }
        internal static int WorkerBarcodeReadFromStream(IntPtr barcodeId, string stream) { return Engine.CheckLicense(); }
        internal static int WorkerBarcodeWriteToStream(IntPtr barcodeId, out IntPtr stream) { stream = IntPtr.Zero; return Engine.CheckLicense(); }

        internal static int WorkerGetDebug(IntPtr barcodeId, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetDebug(IntPtr barcodeId, int value) { return Engine.CheckLicense(); }
        internal static int WorkerGetDebugLogFile(IntPtr barcodeId, out IntPtr fileName) { fileName = IntPtr.Zero; return Engine.CheckLicense(); }
        internal static int WorkerSetDebugLogFile(IntPtr barcodeId, string fileName) { return Engine.CheckLicense(); }
        internal static int WorkerGetErrorLevel(IntPtr barcodeId, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetErrorLevel(IntPtr barcodeId, int value) { return Engine.CheckLicense(); }
        internal static int WorkerGetPerformance(IntPtr barcodeId, out IntPtr performance) { performance = IntPtr.Zero; return Engine.CheckLicense(); }

        internal static int WorkerGetAppendCheckSum(IntPtr barcodeId, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetAppendCheckSum(IntPtr barcodeId, int value) { return Engine.CheckLicense(); }
        internal static int WorkerGetMaximumBarcodes(IntPtr barcodeId, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetMaximumBarcodes(IntPtr barcodeId, int value) { return Engine.CheckLicense(); }
        internal static int WorkerGetMinimumBarcodeSize(IntPtr barcodeId, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetMinimumBarcodeSize(IntPtr barcodeId, int value) { return Engine.CheckLicense(); }
        internal static int WorkerGetInkColor(IntPtr barcodeId, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetInkColor(IntPtr barcodeId, int value) { return Engine.CheckLicense(); }
        internal static int WorkerGetIncludeControlCharacters(IntPtr barcodeId, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetIncludeControlCharacters(IntPtr barcodeId, int value) { return Engine.CheckLicense(); }
        internal static int WorkerGetOrientation(IntPtr barcodeId, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetOrientation(IntPtr barcodeId, int value) { return Engine.CheckLicense(); }
        internal static int WorkerGetReturnPossibleBarcodes(IntPtr barcodeId, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetReturnPossibleBarcodes(IntPtr barcodeId, int value) { return Engine.CheckLicense(); }
        internal static int WorkerGetArea(IntPtr barcodeId, out int left, out int top, out int width, out int height) { left = top = width = height = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetArea(IntPtr barcodeId, int left, int top, int width, int height) { return Engine.CheckLicense(); }
        internal static int WorkerGetBarcodeTypes(IntPtr barcodeId, out int typeFlags) { typeFlags = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetBarcodeTypes(IntPtr barcodeId, int typeFlags) { return Engine.CheckLicense(); }
        internal static int WorkerGetCPUOptimizationEnabled(IntPtr barcodeId, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetCPUOptimizationEnabled(IntPtr barcodeId, int value) { return Engine.CheckLicense(); }
        internal static int WorkerGetAustralianPostCustomDecodeMode(IntPtr barcodeId, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetAustralianPostCustomDecodeMode(IntPtr barcodeId, int value) { return Engine.CheckLicense(); }
        internal static int WorkerGetTraceDistance(IntPtr barcodeId, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetTraceDistance(IntPtr barcodeId, int value) { return Engine.CheckLicense(); }
        internal static int WorkerGetGrayscaleProcessing(IntPtr barcodeId, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerSetGrayscaleProcessing(IntPtr barcodeId, int value) { return Engine.CheckLicense(); }

        internal static int WorkerGetResultArea(IntPtr barcodeId, int index, out int x, out int y, out int width, out int height) { x = y = width = height = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResultPoint1(IntPtr barcodeId, int index, out int x, out int y) { x = y = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResultPoint2(IntPtr barcodeId, int index, out int x, out int y) { x = y = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResultPoint3(IntPtr barcodeId, int index, out int x, out int y) { x = y = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResultPoint4(IntPtr barcodeId, int index, out int x, out int y) { x = y = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResultSkew(IntPtr barcodeId, int index, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResultConfidence(IntPtr barcodeId, int index, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResultValidCheckSum(IntPtr barcodeId, int index, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResultNumberCheckSumChars(IntPtr barcodeId, int index, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResultLength(IntPtr barcodeId, int index, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResultValue(IntPtr barcodeId, int index, out IntPtr value) { value = IntPtr.Zero; return Engine.CheckLicense(); }
        internal static int WorkerGetResultData(IntPtr barcodeId, int index, int position, out char value) { value = '\0'; return Engine.CheckLicense(); }
        internal static int WorkerGetResultDataAsByte(IntPtr barcodeId, int index, int position, out byte value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResultName(IntPtr barcodeId, int index, out IntPtr name) { name = IntPtr.Zero; return Engine.CheckLicense(); }
        internal static int WorkerGetResultType(IntPtr barcodeId, int index, out int type) { type = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResultModeTransitionLength(IntPtr barcodeId, int index, out int length) { length = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResultModeTransition(IntPtr barcodeId, int index, int transitionIndex, out int position, out int mode) { position = mode = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResult2DRowsDetected(IntPtr barcodeId, int index, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResult2DColumnsDetected(IntPtr barcodeId, int index, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResult2DRows(IntPtr barcodeId, int index, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResult2DColumns(IntPtr barcodeId, int index, out int value) { value = 0; return Engine.CheckLicense(); }
        internal static int WorkerGetResult2DErrorCorrectionLevel(IntPtr barcodeId, int index, out int value) { value = 0; return Engine.CheckLicense(); }
    }
}

/*
 * Plain data shapes for a batch progress report: a success flag, a float progress value, and an
 * optional exception with an error key.
 */
using System;

namespace WebCapture.Services.Domain
{
    public class BatchProgressResultDataResult
    {
        public Exception Exception;
        public string ErrorKey;
    }

    public class BatchProgressResultData
    {
        public float Progress;
        public BatchProgressResultDataResult Result;
    }

    public class BatchProgressResult
    {
        public BatchProgressResultData Data;
        public bool Success;
    }
}

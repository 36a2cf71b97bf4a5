/*
 * Runs a given Action on the UI thread.
 */
using System;

namespace WebCapture.Contracts
{
    public interface IRunActionOnUIThread
    {
        void RunAction(Action act);
    }
}

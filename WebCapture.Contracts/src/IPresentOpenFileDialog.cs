/*
 * Shows an open-file dialog for a filter and returns a list of strings through a callback.
 */
using System;
using System.Collections.Generic;

namespace WebCapture.Contracts
{
    public interface IPresentOpenFileDialog
    {
        void PresentOpenFileDialog(string filter, Action<List<string>> callback);
    }
}

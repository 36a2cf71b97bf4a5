/*
 * Runs the desktop's part of the client on the Windows Forms UI thread: actions that must run there, and
 * the dialog in which the user picks the files to import. Create it on the thread that runs the message loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WebCapture.Contracts;

namespace WebCapture.Host
{
    public class WindowsFormsUserInterface : IRunActionOnUIThread, IPresentOpenFileDialog
    {
        private readonly Control _uiThread = new Control();

        public WindowsFormsUserInterface()
        {
            // The window handle ties the control to this thread, so that BeginInvoke runs actions here.
            _ = _uiThread.Handle;
        }

        public void RunAction(Action act)
        {
            _uiThread.BeginInvoke(act);
        }

        public void PresentOpenFileDialog(string filter, Action<List<string>> callback)
        {
            RunAction(() =>
            {
                using (var dialog = new OpenFileDialog { Multiselect = true, Filter = filter, Title = "Import files" })
                {
                    callback(dialog.ShowDialog() == DialogResult.OK ? dialog.FileNames.ToList() : new List<string>());
                }
            });
        }
    }
}

/*
 * Keeps a scanner driver's dialog in front: the scan worker has no window of its own, so a dialog that the
 * driver opens may come up behind the browser. ElevateDialog is to raise the dialog whose title holds one of
 * the given words (looking every pollMilliseconds for at most timeoutMilliseconds); PushDownLastDialog lets
 * the dialog raised last drop back once the pages come in. Here the scanner is the TWAIN stand-in, which
 * opens no dialog, so there is never a dialog to raise or lower and both calls return at once.
 */
using System.Collections.Generic;

namespace Utilities.DialogUtilities
{
    public static class DialogUtility
    {
        public static void ElevateDialog(List<string> titleWords, int pollMilliseconds, int timeoutMilliseconds)
        {
        }

        public static void PushDownLastDialog()
        {
        }
    }
}

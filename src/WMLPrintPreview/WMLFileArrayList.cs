using System.Collections;
using System.IO;

namespace SELDALIX.SSP.WMLPrintPreview
{
    /// <summary>
    /// The report files written in this run. PrintPreviewWML keeps the one list in a static field,
    /// so it lives until the program exits; its finalizer then deletes the files it names.
    /// </summary>
    class WMLFileArrayList : ArrayList
    {
        ~WMLFileArrayList()
        {
            foreach (string file in this)
            {
                try
                {
                    File.Delete(file);
                }
                catch (IOException)
                {
                    // A file still open in the viewer stays behind.
                }
            }
        }
    }
}

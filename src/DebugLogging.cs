using System;
using System.IO;
using System.Windows.Forms;

namespace SELDALIX.SSP
{
    /// <summary>
    /// Trace of the program's start and update steps: each line goes, with its time, to Debug.log
    /// beside the program (as error.log): the main window reads every file of the user's data folder
    /// as a quickstart package.
    /// </summary>
    public static class DebugLogging
    {
        private static readonly object s_Lock = new object();

        public static void LogWrite(string message)
        {
            try
            {
                lock (s_Lock)
                {
                    File.AppendAllText(Path.Combine(Application.StartupPath, "Debug.log"),
                        string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, message, Environment.NewLine));
                }
            }
            catch (IOException)
            {
                // A log line that can't be written (file in use) is dropped; the program goes on.
            }
        }
    }
}

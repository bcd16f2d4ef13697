// Stand-in for the slip printer: no hardware. Each printed slip is written as a text file to
// the CheckInPrints folder in the temp folder.
using System;
using System.IO;
using System.Text;

namespace Devices
{
    /// <summary>
    /// The printer.
    /// </summary>
    public static class SlipPrinter
    {
        private static readonly object Sync = new object();

        /// <summary>The folder the printed slips go to.</summary>
        public static string Folder
        {
            get { return Path.Combine(Path.GetTempPath(), "CheckInPrints"); }
        }

        /// <summary>Prints the text; returns the file it went to.</summary>
        public static string Print(string documentName, string text)
        {
            lock (Sync)
            {
                Directory.CreateDirectory(Folder);
                string safeName = string.IsNullOrEmpty(documentName) ? "slip" : documentName;
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    safeName = safeName.Replace(c, '_');
                }

                string path = Path.Combine(Folder, string.Format("{0}_{1:yyyyMMddHHmmssfff}.txt", safeName, DateTime.Now));
                File.WriteAllText(path, text, Encoding.UTF8);
                return path;
            }
        }
    }
}

using System;
using System.IO;
using System.Windows.Forms;

namespace Starksoft.FreeFTP
{
    public static class Utils
    {
        /// <summary>
        /// The last segment of a path, split by either '/' or '\'.
        /// </summary>
        public static string ExtractPathItemName(string path)
        {
            return path.Substring(path.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
        }

        /// <summary>
        /// Appends the exception with a time stamp to error.log in the folder that holds the
        /// settings file. Never throws: logging must not add a fault of its own.
        /// </summary>
        public static void LogAppend(Exception ex)
        {
            try
            {
                string path = Path.Combine(Path.GetDirectoryName(Application.UserAppDataPath), "error.log");
                File.AppendAllText(path, String.Format("{0:s} {1}{2}", DateTime.Now, ex, Environment.NewLine));
            }
            catch
            {
            }
        }
    }
}

// Stands in for the host's CommonService: the log that the plug-in writes to.
using System;
using System.IO;

namespace CommonService
{
    /// <summary>
    /// Appends timestamped lines to CommonService.log beside the running program.
    /// </summary>
    public class LogHelper
    {
        public static void Info(String msg)
        {
            File.AppendAllText(Path.Combine(AppContext.BaseDirectory, "CommonService.log"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + msg + Environment.NewLine);
        }
    }
}

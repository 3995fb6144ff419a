/*
 * Loads the saved settings, replaces up to three of them with the command-line arguments, saves
 * the result and prints each value together with the lists derived from the strings. Arguments are
 * positional: the first sets the log directories, the second the include filter and the third the
 * exclude filter. Saving comes before printing because, as the tests show, Save is what rebuilds
 * LogDirectories, IncludeList and ExcludeList.
 */
using System;

namespace SettingsExample
{
    /// <summary>
    /// Plays the host program's part: loads the settings, takes the log directories and the
    /// include and exclude filters from the arguments, saves them and prints them.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Runs the main thread in a single-threaded apartment, which Windows Forms needs for the
        /// box that the tests show Load can open.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            var settings = new LogAnalyzer.Settings();
            // Load comes first so the arguments override the stored values rather than being
            // overwritten by them.
            settings.Load();
            // Any argument that is not given keeps its loaded value, and a later argument can only
            // be passed after the ones before it.
            if (args.Length > 0)
            {
                settings.InputLoggingDirectories = args[0];
            }
            if (args.Length > 1)
            {
                settings.FileContains = args[1];
            }
            if (args.Length > 2)
            {
                settings.FileExclude = args[2];
            }
            settings.Save();

            Console.WriteLine("BehaviorXmlInputPath: " + settings.BehaviorXmlInputPath);
            Console.WriteLine("LiveListenMode: " + settings.LiveListenMode);
            Console.WriteLine("AssociateLogFiles: " + settings.AssociateLogFiles);
            Console.WriteLine("LiveListenStart: " + settings.LiveListenStart);
            Console.WriteLine("UpdateDelay: " + settings.UpdateDelay);
            Console.WriteLine("LoggingDirectory: " + settings.LoggingDirectory);
            Console.WriteLine("InputLoggingDirectories: " + settings.InputLoggingDirectories);
            Console.WriteLine("FileContains: " + settings.FileContains);
            Console.WriteLine("FileExclude: " + settings.FileExclude);
            Console.WriteLine("NumMax: " + settings.NumMax);
            Console.WriteLine("SelectedFilter: " + settings.SelectedFilter);
            // The lists print without empty entries; for example, the directories "c:\a;c:\b,"
            // print as "c:\a;c:\b".
            Console.WriteLine("LogDirectories: " + string.Join(";", settings.LogDirectories));
            Console.WriteLine("IncludeList: " + string.Join(";", settings.IncludeList));
            Console.WriteLine("ExcludeList: " + string.Join(";", settings.ExcludeList));
        }
    }
}

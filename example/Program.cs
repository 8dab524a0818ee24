using System;
using System.Data;
using System.IO;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot.Example
{
    /// <summary>
    /// Does a calling program's part: prints the report's tables, then logs a session of it.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Usage: Example.exe report.xml [log folder]
        /// </summary>
        /// <param name="args">The report's path, and the folder for the log (the current one if none).</param>
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: Example.exe report.xml [log folder]");
                return 1;
            }

            string report = args[0];
            string logFolder = Path.GetFullPath(args.Length > 1 ? args[1] : ".");

            Print("Packages", Analysis.AnalysisPackageInformationToDataTable(report));
            Print("Root causes", Analysis.AnalysisRootCauseInformationToDataTable(report));

            LogData.LogPath = logFolder;
            LogData.LogFielPrefix = "LtsBoot";
            Analysis.Init(report);
            InitProcess.Init(Guid.NewGuid().ToString());
            InitProcess.LogWizardStart();
            InitProcess.XmlProcess(report);
            InitProcess.LogDiagnoseTime(Analysis.AnalysisStartTime());
            InitProcess.LogWizardCompleted();
            InitProcess.Submit();

            Console.WriteLine("Log written: " + Path.Combine(logFolder, LogData.LogFielPrefix + "_" + DateTime.Now.ToString("yyyyMMdd") + ".Log"));
            return 0;
        }

        /// <summary>
        /// Prints a table's title, its column names and a line a row.
        /// </summary>
        private static void Print(string title, DataTable table)
        {
            Console.WriteLine(title + ":");
            string[] names = new string[table.Columns.Count];
            for (int i = 0; i < names.Length; ++i)
            {
                names[i] = table.Columns[i].ColumnName;
            }

            Console.WriteLine("  " + string.Join(" | ", names));
            foreach (DataRow row in table.Rows)
            {
                Console.WriteLine("  " + string.Join(" | ", row.ItemArray));
            }

            Console.WriteLine();
        }
    }
}

/*
 * Checks that a session's events reach the log only at Submit, in the order they were logged, with
 * each line as type#timestamp followed by the text. Also checks LogData.WriteLog on its own.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot.Tests
{
    /// <summary>
    /// Run under Mono with MONO_IOMAP=all: LogData joins its path with a backslash.
    /// </summary>
    public class SessionLoggingTests : TestFolder
    {
        /// <summary>
        /// Timestamp pattern matched right after the '#' that follows the entry type.
        /// </summary>
        private const string Stamp = @"\d{4}-\d\d-\d\d \d\d:\d\d:\d\d: ";

        [Fact]
        public void ASessionWritesItsEventsInOrder()
        {
            LogData.LogPath = Dir;
            LogData.LogFielPrefix = "session";
            Analysis.Init(WriteReport("Time"));

            InitProcess.Init("S-1");
            InitProcess.LogWizardStart();
            // This is the path WriteReport just wrote, so XmlProcess reads the same report that
            // Init cached.
            InitProcess.XmlProcess(Path.Combine(Dir, "report.xml"));
            InitProcess.LogDiagnoseTime(Analysis.AnalysisStartTime());
            InitProcess.LogWizardCompleted();
            // Nothing has been written before Submit, not even the file.
            Assert.False(File.Exists(LogFile("session")));
            InitProcess.Submit();
            // The first Submit clears the events, so the second adds no line and the file holds
            // exactly nine.
            InitProcess.Submit();

            string[] lines = File.ReadAllLines(LogFile("session"));
            // Expected order: PKG-1 only. RC_A is "Fixed", so it is logged as detected and then
            // resolved. RC_B ("detected") and RC_C ("Not Fixed") are logged as detected only. RC_D
            // and the skipped id give no line.
            Assert.Equal(
                new[]
                {
                    "MATS_Wiz_WizardStarts|",
                    "MATS_Wiz_PackageID|PKG-1",
                    "MATS_Wiz_PackageDescription|Mail repair",
                    "MATS_Wiz_ROOTCAUSES_DETECTED|RC_A",
                    "MATS_Wiz_ROOTCAUSES_RESOLVED|RC_A",
                    "MATS_Wiz_ROOTCAUSES_DETECTED|RC_B",
                    "MATS_Wiz_ROOTCAUSES_DETECTED|RC_C",
                    "MATS_Wiz_DiagnoseTime|2026-12-13 10:00:00",
                    "MATS_Wiz_Completed|",
                },
                lines.Select(line =>
                {
                    // Group 1 is the event name used as the entry type; group 2 is the value after
                    // the session prefix, empty for the wizard start and completion events.
                    Match m = Regex.Match(line, "^(\\w+)#" + Stamp + "Session S-1: (.*)$");
                    Assert.True(m.Success, line);
                    return m.Groups[1].Value + "|" + m.Groups[2].Value;
                }));
        }

        [Fact]
        public void WriteLogAppendsALineAndMinipackReportOnlyCreatesTheFile()
        {
            LogData.LogPath = Dir;
            LogData.LogFielPrefix = "plain";
            // Each call appends a line, so two calls leave two lines.
            LogData.WriteLog("Info", "first");
            LogData.WriteLog("Info", "second");
            string[] lines = File.ReadAllLines(LogFile("plain"));
            Assert.Equal(2, lines.Length);
            Assert.Matches("^Info#" + Stamp + "second$", lines[1]);

            LogData.LogFielPrefix = "report";
            // MinipackReport creates the file but writes no line to it.
            LogData.WriteLog(LogType.MinipackReport, "not written");
            Assert.Empty(File.ReadAllLines(LogFile("report")));
        }

        private string LogFile(string prefix)
        {
            // Same name that Program prints: the prefix, an underscore, the local date as
            // yyyyMMdd, and ".Log".
            return Path.Combine(Dir, prefix + "_" + DateTime.Now.ToString("yyyyMMdd") + ".Log");
        }
    }
}

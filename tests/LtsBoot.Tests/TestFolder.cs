using System;
using System.IO;
using Xunit;

// The library keeps its state in statics (Analysis, LoggerHelper, LogData), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot.Tests
{
    /// <summary>
    /// A test that works in a temporary folder of its own, removed after it.
    /// </summary>
    public abstract class TestFolder : IDisposable
    {
        /// <summary>
        /// The package id that Analysis skips.
        /// </summary>
        protected const string SkippedPackageID = "4647F7F8-BF3E-4D4E-AD7E-2EF372A573D7";

        /// <summary>
        /// The root-cause id that Analysis skips.
        /// </summary>
        protected const string SkippedRootCauseID = "RC_MoreOption/DefaultInstanceId";

        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "LtsBoot.Tests." + Guid.NewGuid().ToString("N"));

        protected TestFolder()
        {
            Directory.CreateDirectory(Dir);
        }

        public void Dispose()
        {
            FileHelper.DeleteDirectoryTree(Dir);
        }

        /// <summary>
        /// Writes a small report: two packages (one of them the skipped id), a Data entry with the
        /// given id, and root causes of each status (one of them the skipped id).
        /// </summary>
        protected string WriteReport(string dataID)
        {
            string path = Path.Combine(Dir, "report.xml");
            File.WriteAllText(path,
                "<Report><Header>" +
                Package("PKG-1", "Mail", "1.2", "Contoso", "Mail repair") +
                Package(SkippedPackageID, "Hidden", "9.9", "Contoso", "Hidden package") +
                "<Data id=\"" + dataID + "\">2026-12-13 10:00:00</Data>" +
                "</Header><Package><Problem><RootCauseInformation>" +
                RootCause("RC_A", "Fixed", "<Resolution id=\"RS_A2\" name=\"Second\"><Description>b</Description><Status>x</Status></Resolution>") +
                RootCause("RC_B", "detected", string.Empty) +
                RootCause("RC_C", "Not Fixed", string.Empty) +
                RootCause("RC_D", "Unknown", string.Empty) +
                RootCause(SkippedRootCauseID, "Fixed", string.Empty) +
                "</RootCauseInformation></Problem></Package></Report>");
            return path;
        }

        private static string Package(string id, string name, string version, string publisher, string description)
        {
            return "<PackageInformation id=\"" + id + "\" name=\"" + name + "\"><Version>" + version +
                "</Version><Publisher>" + publisher + "</Publisher><Description>" + description +
                "</Description></PackageInformation>";
        }

        private static string RootCause(string id, string status, string moreResolutions)
        {
            return "<RootCause id=\"" + id + "\" name=\"Name " + id + "\"><Description>Cause " + id +
                "</Description><Status>" + status + "</Status><Resolutions><Resolution id=\"RS_" + id +
                "\" name=\"Fix " + id + "\"><Description>Fix of " + id + "</Description><Status>Done</Status>" +
                "</Resolution>" + moreResolutions + "</Resolutions></RootCause>";
        }
    }
}

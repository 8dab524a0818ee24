/*
 * Checks Analysis against the report that WriteReport writes: the raw DataSet read, the package
 * and root-cause tables, and the entries and start time that Init caches. Each test writes
 * report.xml anew in its own folder. Rows flattens each table row into one pipe-joined string, so
 * whole tables compare as string sequences.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot.Tests
{
    public class AnalysisTests : TestFolder
    {
        [Fact]
        public void ReportIsReadIntoADataSet()
        {
            DataSet ds = Analysis.AnalysisXMLToDataSet(WriteReport("Time"));

            // The raw read drops nothing: both packages, all five root causes including the
            // skipped id, and six resolutions, one a root cause plus RS_A2 under RC_A.
            Assert.Equal(2, ds.Tables["PackageInformation"].Rows.Count);
            Assert.Equal(5, ds.Tables["RootCause"].Rows.Count);
            Assert.Equal(6, ds.Tables["Resolution"].Rows.Count);
        }

        [Fact]
        public void TablesHoldARowAnEntryWithoutTheSkippedIDs()
        {
            string report = WriteReport("Time");

            DataTable packages = Analysis.AnalysisPackageInformationToDataTable(report);
            // Only PKG-1 is left, because the skipped package id gives no row; columns run id,
            // name, version, publisher, description.
            Assert.Equal(new[] { "PKG-1|Mail|1.2|Contoso|Mail repair" }, Rows(packages));

            DataTable causes = Analysis.AnalysisRootCauseInformationToDataTable(report);
            // Four rows, without the skipped root cause; each status is kept as written, and each
            // root cause shows only its first resolution, so RC_A has no RS_A2 row.
            Assert.Equal(
                new[]
                {
                    "RC_A|Name RC_A|Cause RC_A|Fixed|RS_RC_A|Fix RC_A|Fix of RC_A|Done",
                    "RC_B|Name RC_B|Cause RC_B|detected|RS_RC_B|Fix RC_B|Fix of RC_B|Done",
                    "RC_C|Name RC_C|Cause RC_C|Not Fixed|RS_RC_C|Fix RC_C|Fix of RC_C|Done",
                    "RC_D|Name RC_D|Cause RC_D|Unknown|RS_RC_D|Fix RC_D|Fix of RC_D|Done",
                },
                Rows(causes));
        }

        [Fact]
        public void InitCachesTheSameEntriesAndTheStartTime()
        {
            string report = WriteReport("Time");
            Analysis.Init(report);

            // The start time is the text of the Data entry whose id is "Time"; with "Other" at the
            // end of this test it comes back empty.
            Assert.Equal("2026-12-13 10:00:00", Analysis.AnalysisStartTime());
            // The cached entries are joined field by field in the tables' column order, so they
            // must match the tables row for row.
            Assert.Equal(
                Rows(Analysis.AnalysisPackageInformationToDataTable(report)),
                Analysis.AnalysisPackage().Select(m => string.Join("|", m.Id, m.Name, m.Version, m.Publisher, m.Description)));
            Assert.Equal(
                Rows(Analysis.AnalysisRootCauseInformationToDataTable(report)),
                Analysis.AnalysisRootCause().Select(m => string.Join("|", m.Id, m.Name, m.Description, m.Status,
                    m.ResolutionID, m.ResolutionName, m.ResolutionDescription, m.ResolutionStatus)));

            Analysis.Init(WriteReport("Other"));
            Assert.Equal(string.Empty, Analysis.AnalysisStartTime());

            // Init lets go of the report, so it can be opened alone straight away.
            new FileStream(report, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void AReportWithoutHeaderThrows()
        {
            string report = Path.Combine(Dir, "noheader.xml");
            File.WriteAllText(report, "<Report><Package /></Report>");

            // A report without a Header element ends in NullReferenceException from both calls,
            // not in a dedicated error.
            Assert.Throws<NullReferenceException>(() => Analysis.AnalysisPackageInformationToDataTable(report));
            Assert.Throws<NullReferenceException>(() => Analysis.Init(report));
        }

        private static IEnumerable<string> Rows(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(row => string.Join("|", row.ItemArray));
        }
    }
}

/*
 * Tests of SimpleReport and its labels, driven through the stub print pass, which raises
 * BeforePrint on every control. Controls are placed in a band, CreateDocument is called, and each
 * label's Text is checked afterwards. The culture is fixed in the constructor, so the expected
 * date strings use invariant formats.
 */
using System;
using System.Drawing.Printing;
using System.Globalization;
using System.Security.Principal;
using System.Threading;

using DevExpress.XtraReports.UI;
using OblaVo.Bacchus.BusinessObjects.CommonTypes;
using OblaVo.Bacchus.Common.Reporting.XRControls;
using Xunit;

namespace OblaVo.Bacchus.Common.Reporting.Tests
{
    /// <summary>
    /// Derived only so that a test can set the creation and modification dates, through fields that
    /// SimpleReport leaves open to derived classes.
    /// </summary>
    public class DatedReport : SimpleReport
    {
        public DatedReport(DateTime created, DateTime modified)
        {
            mDateCreated = created;
            mDateModified = modified;
        }
    }

    public class SimpleReportTests
    {
        private readonly Labels mLabels = new Labels();

        public SimpleReportTests()
        {
            // The invariant culture formats 1 March 2026 as "03/01/2026", and its long date as
            // "Sunday, 01 March 2026", whatever the machine's culture is.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Every given control goes into the detail band, and one print pass runs before the report
        /// is returned.
        /// </summary>
        private SimpleReport Print(params XRControl[] controls)
        {
            SimpleReport lReport = new SimpleReport { LabelProvider = mLabels };
            foreach (XRControl lControl in controls)
            {
                lReport.GetBandOfType(typeof(DetailBand)).Controls.Add(lControl);
            }
            lReport.CreateDocument();
            return lReport;
        }

        [Fact]
        public void ReportHasItsBandsAndAddsAMissingOne()
        {
            SimpleReport lReport = new SimpleReport();

            Assert.Equal(PaperKind.A4, lReport.PaperKind);
            // A new report starts with five bands, the detail band first. Asking for a missing
            // PageHeaderBand adds one of height 0, so the count becomes 6, and asking again
            // returns that same band.
            Assert.Equal(5, lReport.Bands.Count);
            Assert.Same(lReport.Bands[0], lReport.GetBandOfType(typeof(DetailBand)));
            Band lHeader = lReport.GetBandOfType(typeof(PageHeaderBand));
            Assert.IsType<PageHeaderBand>(lHeader);
            Assert.Equal(0, lHeader.Height);
            Assert.Same(lHeader, lReport.GetBandOfType(typeof(PageHeaderBand)));
            Assert.Equal(6, lReport.Bands.Count);
            // With ModuleKey left at Undefined, the module name is expected to be empty.
            Assert.Equal(string.Empty, lReport.ModuleName);
        }

        [Fact]
        public void AuditScopeTypesAreRelabelledOncePerPrint()
        {
            XRLabel lScopeType = new XRLabel { Text = "Internal" };
            lScopeType.DataBindings.Add(new XRBinding("Text", null, "AuditScopeItemsCollection.Type"));
            XRLabel lTitle = new XRLabel { Text = "Internal" };
            lTitle.DataBindings.Add(new XRBinding("Text", null, "Title"));

            SimpleReport lReport = Print(lScopeType, lTitle);
            Assert.Equal("[Internal]", lScopeType.Text);
            // Each print relabels the value again, so a second pass turns "[Internal]" into
            // "[[Internal]]". The label bound to Title keeps its text, because only the
            // AuditScopeItemsCollection.Type binding is relabelled.
            lReport.CreateDocument();

            Assert.Equal("[[Internal]]", lScopeType.Text);
            Assert.Equal("Internal", lTitle.Text);
        }

        [Fact]
        public void FieldLabelPrintsItsFieldsNameInBold()
        {
            ReportData lData = new ReportData(typeof(IncidentProxy), mLabels);
            FieldLabel lLabel = new FieldLabel();
            lLabel.DataBindings.Add(new XRBinding("Text", lData, "Occurrence"));
            FieldLabel lUnbound = new FieldLabel { Text = "Kept" };
            SimpleReport lReport = new SimpleReport { DataSource = lData };
            lReport.Bands[0].Controls.Add(lLabel);
            lReport.Bands[0].Controls.Add(lUnbound);

            lReport.CreateDocument();

            // The bound label takes the same display name that ReportData.GetObjectDisplayName
            // gives for "Occurrence". The unbound label keeps whatever text it had.
            Assert.Equal("(Occurrence)", lLabel.Text);
            Assert.True(lLabel.Font.Bold);
            Assert.Equal("Kept", lUnbound.Text);
        }

        /// <summary>
        /// With a time of midnight, only the date is printed. DateTime.MinValue ("01/01/0001
        /// 00:00:00") and text that is not a date both print as empty.
        /// </summary>
        [Theory]
        [InlineData("2026-03-01", "03/01/2026")]
        [InlineData("2026-03-01 14:30", "03/01/2026 14:30")]
        [InlineData("01/01/0001 00:00:00", "")]
        [InlineData("no date", "")]
        public void DateTimeLabelPrintsADateAndATimeWhereThereIsOne(string text, string expected)
        {
            DateTimeLabel lLabel = new DateTimeLabel { Text = text };

            Print(lLabel);

            Assert.Equal(expected, lLabel.Text);
        }

        [Fact]
        public void InformationLabelsPrintTheirReportsInformation()
        {
            // The stub IdentityUtils reads the thread principal, so QPulseUserName is expected to
            // print "Jane Doe".
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("Jane Doe"), null);
            DatedReport lReport = new DatedReport(new DateTime(2026, 3, 1), new DateTime(2026, 4, 2))
            {
                Title = "Audits due",
                Author = "J. Doe",
                ModuleKey = ModuleKey.Audits,
                SearchCriteria = "Status = Open"
            };
            // Without a Format, QPulseDateCreated prints the long date. With "{0:yyyy-MM-dd}", 2
            // April 2026 prints as "2026-04-02". ModuleKey.Audits prints as "Audits".
            QPulseInfo7[] lLabels = { new QPulseReportTitle(), new QPulseModuleName(), new QPulseAuthor(),
                new QPulseUserName(), new QPulseDateCreated(), new QPulseDateModified { Format = "{0:yyyy-MM-dd}" },
                new QPulseSelectionCriteria() };
            foreach (QPulseInfo7 lLabel in lLabels)
            {
                lReport.GetBandOfType(typeof(PageHeaderBand)).Controls.Add(lLabel);
            }

            lReport.CreateDocument();

            Assert.Equal(new[] { "Audits due", "Audits", "J. Doe", "Jane Doe", "Sunday, 01 March 2026", "2026-04-02",
                "Status = Open" }, Array.ConvertAll(lLabels, lLabel => lLabel.Text));
        }

        [Fact]
        public void InformationLabelOutsideASimpleReportPrintsNothing()
        {
            QPulseReportTitle lLabel = new QPulseReportTitle { Text = "Title" };
            // This is a plain XtraReport, not a SimpleReport, so the label is expected to clear
            // its text rather than keep "Title".
            XtraReport lReport = new XtraReport();
            lReport.Bands.Add(new DetailBand());
            lReport.Bands[0].Controls.Add(lLabel);

            lReport.CreateDocument();

            Assert.Equal(string.Empty, lLabel.Text);
        }
    }
}

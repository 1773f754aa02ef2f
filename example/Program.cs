using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Threading;

using DevExpress.XtraReports.UI;
using OblaVo.Bacchus.BusinessObjects.CommonTypes;
using OblaVo.Bacchus.Common.Reporting;
using OblaVo.Bacchus.Common.Reporting.XRControls;
using OblaVo.CommonInterfaces;

namespace OblaVo.Bacchus.Common.Reporting.Example
{
    public class AuditScopeItem
    {
        public string Type { get; set; }
    }

    public class AuditorProxy
    {
        public string Name { get; set; }
    }

    public class AuditProxy
    {
        public string Title { get; set; }
        public DateTime DueDate { get; set; }
        public AuditorProxy LeadAuditor { get; set; }
        public List<AuditScopeItem> AuditScopeItemsCollection { get; set; }
        public bool IsDirty { get; set; }
    }

    /// <summary>The application's labels, as it hands them to the reporting library</summary>
    public class Labels : ILabelCustomisationProvider
    {
        /// <summary>
        /// Keys follow the paths ReportData asks for: type names without their Proxy ending, and a
        /// trailing dot for an object such as LeadAuditor. "Internal" is a value key, used when the
        /// bound scope type is relabelled at print.
        /// </summary>
        private readonly Dictionary<string, string> mLabels = new Dictionary<string, string>
        {
            { "Audit", "Audit" },
            { "Audit.Title", "Audit title" },
            { "Audit.DueDate", "Due" },
            { "Audit.Auditor.Name", "Lead auditor" },
            { "Audit.LeadAuditor.", "Lead auditor" },
            { "Internal", "Internal audit" }
        };

        /// <summary>
        /// Plural and parent forms are not told apart here: each path has one label.
        /// </summary>
        public string GetLabel(string path, bool plural, bool includeParent)
        {
            return GetLabel(path);
        }

        public string GetLabel(string key)
        {
            string lLabel;
            // An unknown key comes back unchanged, so a value with no label prints as it is.
            return mLabels.TryGetValue(key, out lLabel) ? lLabel : key;
        }
    }

    public class AuditReport : SimpleReport
    {
        /// <summary>
        /// QPulseDateCreated and QPulseDateModified print these fields. The created date is fixed,
        /// and the modified date is the day the example runs.
        /// </summary>
        public AuditReport()
        {
            mDateCreated = new DateTime(2026, 1, 5);
            mDateModified = DateTime.Today;
        }
    }

    public static class Program
    {
        public static void Main()
        {
            // QPulseUserName prints the thread principal's name, so it has to be set before
            // anything prints.
            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("Jane Doe"), null);
            Labels lLabels = new Labels();
            ReportData lData = new ReportData(typeof(AuditProxy), lLabels);
            lData.Add(new AuditProxy { Title = "Supplier audit", DueDate = new DateTime(2026, 12, 14, 9, 30, 0),
                AuditScopeItemsCollection = new List<AuditScopeItem> { new AuditScopeItem { Type = "Internal" } } });
            // This audit has no lead auditor and no scope items. Only the first audit fills the
            // detail controls below.
            lData.Add(new AuditProxy { Title = "Site audit", DueDate = new DateTime(2027, 1, 20) });

            Console.WriteLine("Data source: " + lData.GetDataSourceDisplayName());
            foreach (string lField in new[] { "Title", "LeadAuditor.Name", "LeadAuditor", "IsDirty" })
            {
                // IsDirty is a system field and gives null. LeadAuditor is an object, so it prints
                // in parentheses as "(Lead auditor)".
                Console.WriteLine("{0}: {1}", lField, lData.GetObjectDisplayName(lField) ?? "(system field, no name)");
            }

            AuditReport lReport = new AuditReport
            {
                Title = "Audits due",
                Author = "Quality team",
                ModuleKey = ModuleKey.Audits,
                SearchCriteria = "Due before 2027",
                LabelProvider = lLabels,
                DataSource = lData
            };
            // The report has no page header until one is asked for; GetBandOfType adds it.
            Band lHeader = lReport.GetBandOfType(typeof(PageHeaderBand));
            foreach (XRControl lInfo in new XRControl[] { new QPulseReportTitle(), new QPulseModuleName(), new QPulseAuthor(),
                new QPulseUserName(), new QPulseDateCreated(), new QPulseDateModified(), new QPulseSelectionCriteria() })
            {
                // The loop at the end prints each control by its Name.
                lInfo.Name = lInfo.GetType().Name;
                lHeader.Controls.Add(lInfo);
            }

            AuditProxy lAudit = (AuditProxy)lData[0];
            FieldLabel lTitleField = new FieldLabel { Name = "TitleField" };
            // A FieldLabel prints the bound field's display name, "Audit title", in bold, not the
            // audit's own title.
            lTitleField.DataBindings.Add(new XRBinding("Text", lData, "Title"));
            // DateTimeLabel parses and reformats its text at print, so the due date goes in as
            // text in the current culture.
            DateTimeLabel lDueDate = new DateTimeLabel { Name = "DueDate", Text = lAudit.DueDate.ToString() };
            // A label bound to the scope type is relabelled at each print, so "Internal" prints as
            // "Internal audit". The first audit must have at least one scope item.
            XRLabel lScopeType = new XRLabel { Name = "ScopeType", Text = lAudit.AuditScopeItemsCollection[0].Type };
            lScopeType.DataBindings.Add(new XRBinding("Text", lData, "AuditScopeItemsCollection.Type"));
            Band lDetail = lReport.GetBandOfType(typeof(DetailBand));
            lDetail.Controls.Add(lTitleField);
            lDetail.Controls.Add(lDueDate);
            lDetail.Controls.Add(lScopeType);

            // Printing rewrites the controls' Text, as the loop below shows.
            lReport.CreateDocument();

            // Only the bands' direct controls are listed.
            foreach (XRControl lControl in new XRControl[] { lHeader, lDetail })
            {
                foreach (XRControl lPrinted in lControl.Controls)
                {
                    Console.WriteLine("{0}: {1}", lPrinted.Name, lPrinted.Text);
                }
            }
        }
    }
}

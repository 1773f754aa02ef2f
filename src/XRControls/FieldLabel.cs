/*
 * A bold Arial label that, before printing, sets its text to the display name of the field bound
 * to its Text property. It uses the report's ReportData when that is the data source, and
 * otherwise a new ReportData with no type or label provider.
 */
#region Using Directives

using DevExpress.XtraReports.UI;
using System.Drawing.Printing;
using System.Drawing;

#endregion

namespace OblaVo.Bacchus.Common.Reporting.XRControls
{
    public class FieldLabel : XRLabel
    {
        #region Constructors

        public FieldLabel()
            : base()
        {
            this.Font = new Font("Arial", 9.75f, FontStyle.Bold);
        }

        #endregion

        #region Event Methods

        protected override void OnBeforePrint(PrintEventArgs e)
        {
            base.OnBeforePrint(e);
            ReportData lReportData;

            if (Report.DataSource is ReportData)
                lReportData = (ReportData)Report.DataSource;
            else
                lReportData = new ReportData(null, null);

            lReportData.InitFieldName(this);
        }

        #endregion
    }
}

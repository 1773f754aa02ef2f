/*
 * A report label that reformats its own text as a date just before printing. Text that does not
 * convert, or that converts to DateTime.MinValue, is cleared; anything else is shown as a date,
 * with or without a time.
 */
using System;
using System.Drawing.Printing;

using DevExpress.XtraReports.UI;

namespace OblaVo.Bacchus.Common.Reporting.XRControls
{
    public class DateTimeLabel : XRLabel
    {
        #region Constructor

        public DateTimeLabel() : base()
        {
            BeforePrint += DateTimeLabel_BeforePrint;
        }

        #endregion

        #region Event Methods

        private void DateTimeLabel_BeforePrint(object sender, PrintEventArgs e)
        {
            try
            {
                DateTime dateTime = Convert.ToDateTime(this.Text);
                if (dateTime == DateTime.MinValue)
                {
                    this.Text = string.Empty;
                }
                else 
                {
                    // The time is shown only when it is not midnight. For example, 14:30 uses the
                    // short date-time pattern "g", while 00:00 uses the short date pattern "d",
                    // both in the current culture.
                    this.Text = dateTime.TimeOfDay > TimeSpan.Zero
                        ? dateTime.ToString("g")
                        : dateTime.ToString("d");
                }
            }
            catch
            {
                this.Text = string.Empty;
            }
        }

        #endregion
    }
}

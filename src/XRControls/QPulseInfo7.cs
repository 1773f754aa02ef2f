#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing.Design;

using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraReports.UI;

using OblaVo.Bacchus.BusinessObjects.Common;
using OblaVo.Bacchus.Common.Reporting;

#endregion

namespace OblaVo.Bacchus.Common.Reporting.XRControls
{
    //Renaming as of DevExpress version 7 to be clear this is different from version 6
    public class QPulseInfo7 : XRLabel
    {
        #region Properties

        public SpecialField Field { get; set; }
        public string Format { get; set; }

        /// <summary>
        /// Format is a composite format string with a {0} placeholder, e.g. "{0:d}". When it is
        /// null or empty, the long date "{0:D}" is used.
        /// </summary>
        private string DateFormat
        {
            get
            {
                if (!string.IsNullOrEmpty(Format))
                {
                    return Format;
                }
                else
                {
                    return "{0:D}";
                }
            }
        }

        /// <summary>
        /// Text is computed from the owning report on every read. A stored value is set on the
        /// base, but this getter never returns it. Hidden from binding and the property grid.
        /// </summary>
        [Bindable(false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string Text
        {
            get
            {
                return GetText();
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Returns "" when the report is not a SimpleReport, when Field has no case, or when any
        /// lookup throws.
        /// </summary>
        private string GetText()
        {
            try
            {
                SimpleReport lReport = this.GetReport() as SimpleReport;
                if (lReport != null)
                {
                    switch (Field)
                    {
                        case SpecialField.ReportTitle:
                            return lReport.Title;

                        case SpecialField.ModuleName:
                            return lReport.ModuleName;

                        case SpecialField.Author:
                            return lReport.Author;

                        case SpecialField.QPulseUserName:
                            return IdentityUtils.GetCurrentUserFullName();

                        case SpecialField.DateCreated:
                            return string.Format(DateFormat, lReport.DateCreated);

                        case SpecialField.DateModified:
                            return string.Format(DateFormat, lReport.DateModified);

                        case SpecialField.SelectionCriteria:
                            return lReport.SearchCriteria;
                    }
                }
            }
            catch { };

            return string.Empty;
        }

        #endregion
    }

    /// <summary>
    /// Marked obsolete as an error, so any reference to this type fails to compile.
    /// </summary>
    [Obsolete("Use QPulseInfo7 instead for DevExpress v7+ compatiibility.", true)]
    public class QPulseInfo : XRControl
    {

        #region Properties

        [DefaultValue(SpecialField.ReportTitle),
        SRCategory(DevExpress.XtraReports.Localization.ReportStringId.CatBehavior),
        Description("Gets or sets the value of the Field type.")]
        public SpecialField Field
        {
            get { return mField; }
            set { mField = value; }
        }

        [DefaultValue(""),
        SRCategory(DevExpress.XtraReports.Localization.ReportStringId.CatBehavior),
        Description("Gets or sets the format for the auxiliary information (e.g. date) placed on a report page."),
        Editor("DevExpress.XtraReports.Design.FormatStringEditor,DevExpress.XtraReports3.Import", typeof(UITypeEditor))]
        public string Format
        {
            get { return mFormat; }
            set { mFormat = value; }
        }

        private string DateFormat
        {
            get
            {
                // Format defaults to "" and is restored to "" on deserialization, so the empty
                // case selects "{0:D}".
                if (mFormat.Length > 0)
                {
                    return mFormat;
                }
                else
                {
                    return "{0:D}";
                }
            }
        }

        [Bindable(false)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override string Text
        {
            get
            {
                return GetText();
            }
            set
            {
                base.Text = value;
            }
        }

        internal string GetText()
        {
            try
            {
                SimpleReport lReport = this.GetReport() as SimpleReport;
                if (lReport != null)
                {
                    switch (Field)
                    {
                        case SpecialField.ReportTitle:
                            return lReport.Title;

                        case SpecialField.ModuleName:
                            return lReport.ModuleName;

                        case SpecialField.Author:
                            return lReport.Author;

                        case SpecialField.QPulseUserName:
                            return IdentityUtils.GetCurrentUserFullName();

                        case SpecialField.DateCreated:
                            return string.Format(DateFormat, lReport.DateCreated);

                        case SpecialField.DateModified:
                            return string.Format(DateFormat, lReport.DateModified);

                        case SpecialField.SelectionCriteria:
                            return lReport.SearchCriteria;
                    }
                }
            }
            catch { };

            return string.Empty;
        }

        #endregion

        #region Serialization Methods

        protected override void DeserializeProperties(XRSerializer serializer)
        {
            base.DeserializeProperties(serializer);

            // A missing Field reads back as ReportTitle and a missing Format as "".
            mField = (SpecialField)serializer.DeserializeEnum("Field", typeof(SpecialField), SpecialField.ReportTitle);
            mFormat = serializer.DeserializeString("Format", String.Empty);
        }

        protected override void SerializeProperties(XRSerializer serializer)
        {
            base.SerializeProperties(serializer);

            serializer.SerializeEnum("Field", mField);
            serializer.SerializeString("Format", mFormat);
        }

        #endregion

        #region Fields

        protected SpecialField mField;
        private string mFormat = String.Empty;

        #endregion
    }

    /// <summary>
    /// Each subclass only presets Field, so it shows one fixed value.
    /// </summary>
    public class QPulseReportTitle : QPulseInfo7
    {
        public QPulseReportTitle()
        {
            Field = SpecialField.ReportTitle;
        }
    }

    public class QPulseModuleName : QPulseInfo7
    {
        public QPulseModuleName()
        {
            Field = SpecialField.ModuleName;
        }
    }

    public class QPulseAuthor : QPulseInfo7
    {
        public QPulseAuthor()
        {
            Field = SpecialField.Author;
        }
    }

    public class QPulseUserName : QPulseInfo7
    {
        public QPulseUserName()
        {
            Field = SpecialField.QPulseUserName;
        }
    }

    public class QPulseDateCreated : QPulseInfo7
    {
        public QPulseDateCreated()
        {
            Field = SpecialField.DateCreated;
        }
    }

    public class QPulseDateModified : QPulseInfo7
    {
        public QPulseDateModified()
        {
            Field = SpecialField.DateModified;
        }
    }

    public class QPulseSelectionCriteria : QPulseInfo7
    {
        public QPulseSelectionCriteria()
        {
            Field = SpecialField.SelectionCriteria;
        }
    }
}

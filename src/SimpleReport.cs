/*
 * Defines a base A4 report with zero-height detail, header and footer bands and 59-unit margins,
 * along with descriptive properties such as author, title and module. When printing starts, it
 * hooks a handler onto every control in its tree. That handler rewrites the text of any control
 * bound to AuditScopeItemsCollection.Type through the label provider. The hooks are removed after
 * printing, so each print starts with one handler per control. GetBandOfType returns an existing
 * band of the requested type or adds a new zero-height one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

using OblaVo.Bacchus.BusinessObjects.CommonTypes;
using OblaVo.Bacchus.Common.Reporting;
using OblaVo.CommonInterfaces;

namespace OblaVo.Bacchus.Common.Reporting
{
    public class SimpleReport : XtraReport
    {
        protected string mAuthor;
        
        protected DateTime mDateCreated;
        protected DateTime mDateModified;

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        protected string mSearchCriteria = String.Empty;

        protected bool mConvertUTCDateTime;

        protected ModuleKey mModuleKey;
        protected string mModuleName;
        protected string mTitle;

        /// <summary>
        /// Creates a simple report and adds it to a given container
        /// </summary>
        /// <param name="container">Container to add the new report to</param>
        public SimpleReport(IContainer container)
        {
            // Adding the report to the container lets the container dispose it together with its
            // other components.
            container.Add(this);

            InitializeComponent();
            Init();
        }

        public SimpleReport()
        {
            InitializeComponent();
            Init();
        }

        private void Init()
        {
        }

        public Band GetBandOfType(Type type)
        {
            // Searches only the report's top-level band collection.
            return GetBandOfType(this.Bands, type);
        }

        protected Band GetBandOfType(BandCollection bands, Type type)
        {
            // GetBandByType returns null when no band of that type exists. Only then is a band
            // created and added, so repeated calls for a type that is present return the same
            // instance.
            Band lBand = bands.GetBandByType(type);
            if (lBand == null)
            {
                if (type.Equals(typeof(TopMarginBand)))
                {
                    lBand = new TopMarginBand();
                }
                else if (type.Equals(typeof(ReportHeaderBand)))
                {
                    lBand = new ReportHeaderBand();
                }
                else if (type.Equals(typeof(PageHeaderBand)))
                {
                    lBand = new PageHeaderBand();
                }
                else if (type.Equals(typeof(GroupHeaderBand)))
                {
                    lBand = new GroupHeaderBand();
                }
                else if (type.Equals(typeof(GroupFooterBand)))
                {
                    lBand = new GroupFooterBand();
                }
                else if (type.Equals(typeof(ReportFooterBand)))
                {
                    lBand = new ReportFooterBand();
                }
                else if (type.Equals(typeof(PageFooterBand)))
                {
                    lBand = new PageFooterBand();
                }
                else if (type.Equals(typeof(BottomMarginBand)))
                {
                    lBand = new BottomMarginBand();
                }
                else
                {
                    // Any type not listed above falls through to here and gets a new DetailBand,
                    // so asking for typeof(string) adds and returns a DetailBand.
                    lBand = new DetailBand();
                    InitDetailBand((DetailBand)lBand);
                }
                // New bands start at zero height and take no space until something is placed in
                // them.
                lBand.Height = 0;

                bands.Add(lBand);
            }
            return lBand;
        }

        public static void InitDetailBand(DetailBand band)
        {
        }

        #region Properties

        public string Author
        {
            get
            {
                return mAuthor;
            }
            set
            {
                mAuthor = value;
            }
        }

        /// <summary>
        /// Read-only here, and this class never assigns mDateCreated, so it stays at
        /// default(DateTime) unless a derived class sets it.
        /// </summary>
        public DateTime DateCreated
        {
            get
            {
                return mDateCreated;
            }
        }

        public DateTime DateModified
        {
            get
            {
                return mDateModified;
            }
        }

        public bool ConvertUTCDateTime
        {
            get
            {
                return mConvertUTCDateTime;
            }
            set
            {
                mConvertUTCDateTime = value;
            }
        }

        public ModuleKey ModuleKey
        {
            get { return mModuleKey; }
            set { mModuleKey = value; }
        }

        public string ModuleName
        {
            get 
            {
                // Undefined maps to an empty string; any other key yields the enum member's name
                // through ToString.
                if (mModuleKey == ModuleKey.Undefined)
                    return String.Empty;
                else
                    return mModuleKey.ToString();
            }
        }

        public string SearchCriteria
        {
            get
            {
                return mSearchCriteria;
            }
            set
            {
                mSearchCriteria = value;
            }
        }

        public string Title
        {
            get
            {
                return mTitle;
            }
            set
            {
                mTitle = value;
            }
        }

        #endregion

        #region Events

        private void SimpleReport_BeforePrint(object sender, PrintEventArgs e)
        {
            // Handlers are attached at print time rather than at construction, so controls added
            // after construction are also covered.
            AttachEventHandlers(this);
        }

        private void SimpleReport_AfterPrint(object sender, EventArgs e)
        {
            // Undoes the attach step. Without it, each later print would add another handler to
            // every control and run the rewrite several times.
            DetachEventHandlers(this);
        }

        #endregion

        #region Methods

        /// <summary>Interates recursively through control and its children. Attaches a PrintEventHandler to every control
        /// instance with a bound Text field</summary>
        /// <param name="parentControl">Control to attach event handlers to and iterate through</param>
        private void AttachEventHandlers(XRControl parentControl)
        {
            // Every control in the tree gets the handler, not only bound ones; ControlBeforePrint
            // filters by binding.
            parentControl.BeforePrint += ControlBeforePrint;

            foreach (XRControl childControl in parentControl.Controls)
            {
                AttachEventHandlers(childControl);
            }
        }

        /// <summary>Interates recursively through control and its children. Removes PrintEventHandlers from events</summary>
        /// <param name="parentControl">Control to remove event handlers from and iterate through</param>
        private void DetachEventHandlers(XRControl parentControl)
        {
            parentControl.BeforePrint -= ControlBeforePrint;

            foreach (XRControl childControl in parentControl.Controls)
            {
                DetachEventHandlers(childControl);
            }
        }

        private void ControlBeforePrint(object sender, PrintEventArgs e)
        {
            // The sender is the control whose BeforePrint fired. Only XRControls are subscribed,
            // so the cast succeeds.
            XRControl lLabel = sender as XRControl;

            foreach (XRBinding lBinding in lLabel.DataBindings)
            {
                // Only this exact data member is rewritten. The control's current Text is passed
                // to the label provider as a key and replaced with the label that comes back.
                if (lBinding.DataMember == "AuditScopeItemsCollection.Type")
                {
                    lLabel.Text = GetAuditScopeTypeLabel(lLabel.Text);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Must be set before printing any report that binds AuditScopeItemsCollection.Type,
        /// because GetAuditScopeTypeLabel calls it without a null check.
        /// </summary>
        public ILabelCustomisationProvider LabelProvider { get; set; }

        #endregion

        /// <summary>
        /// Derived reports can override this to map audit scope type values differently. The base
        /// version uses the provider's single-argument GetLabel.
        /// </summary>
        protected virtual string GetAuditScopeTypeLabel(string auditScopeTypeLabel)
        {
            return LabelProvider.GetLabel(auditScopeTypeLabel);
        }

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes the five bands built in InitializeComponent; components is disposed
                // only when it is non-null.
                Detail.Dispose();
                TopMargin.Dispose();
                ReportHeader.Dispose();
                ReportFooter.Dispose();
                BottomMargin.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private ReportHeaderBand ReportHeader;
        private ReportFooterBand ReportFooter;
        private BottomMarginBand BottomMargin;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Builds the five default bands, an A4 page of 827 by 1169 in hundredths of an inch, and
        /// the BeforePrint and AfterPrint subscriptions that drive attaching and detaching the
        /// control handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Height = 0;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // TopMargin
            // 
            this.TopMargin.BorderColor = System.Drawing.Color.DimGray;
            this.TopMargin.Font = new System.Drawing.Font("Arial", 9.75F);
            this.TopMargin.Height = 59;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.StylePriority.UseBorderColor = false;
            this.TopMargin.StylePriority.UseFont = false;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Height = 0;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // ReportFooter
            // 
            this.ReportFooter.Height = 0;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // BottomMargin
            // 
            this.BottomMargin.BorderColor = System.Drawing.Color.DimGray;
            this.BottomMargin.Font = new System.Drawing.Font("Arial", 9.75F);
            this.BottomMargin.Height = 59;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.StylePriority.UseBorderColor = false;
            this.BottomMargin.StylePriority.UseFont = false;
            // 
            // SimpleReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.ReportHeader,
            this.ReportFooter,
            this.BottomMargin});
            this.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.SimpleReport_BeforePrint);
            this.AfterPrint += new System.EventHandler(this.SimpleReport_AfterPrint);
            this.BorderColor = System.Drawing.Color.DimGray;
            this.Margins = new System.Drawing.Printing.Margins(59, 59, 59, 59);
            this.PageHeight = 1169;
            this.PageWidth = 827;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Version = "8.3";
            this.Font = new System.Drawing.Font("Arial", 9.75F);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
    }
}

// Stand-in for DevExpress XtraReports 8.3 (DevExpress.XtraReports.UI), which no package registry here serves: only the
// members that the reporting library calls, and one print pass (XtraReport.CreateDocument) that raises BeforePrint on
// the report and on every band and control in it, then AfterPrint. It lays out no pages and evaluates no bindings.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Serialization;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// Stands in for the XtraReports control tree and its print pass. Adding a control to an
    /// XRControlCollection sets the control's Parent to the collection's owner, so GetReport can
    /// climb Parent links to the enclosing XtraReport, or reach null when there is none. An
    /// XtraReport uses its BandCollection as its Controls, so bands and their controls join one
    /// tree. Print walks that tree depth first, raising BeforePrint once per control per
    /// CreateDocument call, where derived controls can rewrite their Text; CreateDocument then
    /// raises AfterPrint.
    /// </summary>
    public class XRControl : Component
    {
        public XRControl()
        {
            Controls = new XRControlCollection(this);
            DataBindings = new XRBindingCollection();
            StylePriority = new StylePriority();
        }

        public string Name { get; set; }
        public virtual string Text { get; set; }
        public Font Font { get; set; }
        public Color BorderColor { get; set; }
        public int Height { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public StylePriority StylePriority { get; private set; }
        public XRControlCollection Controls { get; protected set; }
        public XRBindingCollection DataBindings { get; private set; }
        internal XRControl Parent { get; set; }

        /// <summary>The report that this control is in</summary>
        public XtraReport Report
        {
            get { return GetReport(); }
        }

        public event PrintEventHandler BeforePrint;

        public XtraReport GetReport()
        {
            XRControl lControl = this;
            while (lControl != null && !(lControl is XtraReport))
            {
                lControl = lControl.Parent;
            }
            return (XtraReport)lControl;
        }

        protected virtual void OnBeforePrint(PrintEventArgs e)
        {
            BeforePrint?.Invoke(this, e);
        }

        protected virtual void SerializeProperties(XRSerializer serializer)
        {
        }

        protected virtual void DeserializeProperties(XRSerializer serializer)
        {
        }

        /// <summary>Raises BeforePrint on this control, then on each of its controls, depth first</summary>
        internal void Print()
        {
            OnBeforePrint(new PrintEventArgs());
            foreach (XRControl lChild in Controls)
            {
                lChild.Print();
            }
        }
    }

    public class StylePriority
    {
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
    }

    public class XRControlCollection : Collection<XRControl>
    {
        public XRControlCollection(XRControl owner)
        {
            mOwner = owner;
        }

        protected override void InsertItem(int index, XRControl item)
        {
            item.Parent = mOwner;
            base.InsertItem(index, item);
        }

        private readonly XRControl mOwner;
    }

    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember)
        {
            PropertyName = propertyName;
            DataSource = dataSource;
            DataMember = dataMember;
        }

        public string PropertyName { get; private set; }
        public object DataSource { get; private set; }
        public string DataMember { get; private set; }
    }

    public class XRBindingCollection : Collection<XRBinding>
    {
        /// <summary>The binding of a property, or null where there is none</summary>
        public XRBinding this[string propertyName]
        {
            get { return this.FirstOrDefault(lBinding => lBinding.PropertyName == propertyName); }
        }
    }

    public class XRLabel : XRControl
    {
    }

    public class Band : XRControl
    {
    }

    public class DetailBand : Band { }
    public class TopMarginBand : Band { }
    public class BottomMarginBand : Band { }
    public class ReportHeaderBand : Band { }
    public class ReportFooterBand : Band { }
    public class PageHeaderBand : Band { }
    public class PageFooterBand : Band { }
    public class GroupHeaderBand : Band { }
    public class GroupFooterBand : Band { }

    public class BandCollection : XRControlCollection
    {
        public BandCollection(XtraReport owner) : base(owner)
        {
        }

        public Band GetBandByType(Type type)
        {
            return this.OfType<Band>().FirstOrDefault(lBand => lBand.GetType() == type);
        }

        public void AddRange(Band[] bands)
        {
            foreach (Band lBand in bands)
            {
                Add(lBand);
            }
        }
    }

    public class XtraReport : Band, ISupportInitialize
    {
        public XtraReport()
        {
            Bands = new BandCollection(this);
            Controls = Bands;
        }

        public BandCollection Bands { get; private set; }
        public object DataSource { get; set; }
        public Margins Margins { get; set; }
        public int PageHeight { get; set; }
        public int PageWidth { get; set; }
        public PaperKind PaperKind { get; set; }
        public string Version { get; set; }

        public event EventHandler AfterPrint;

        /// <summary>Prints the report: BeforePrint on the report, its bands and their controls, then AfterPrint</summary>
        public void CreateDocument()
        {
            Print();
            AfterPrint?.Invoke(this, EventArgs.Empty);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

// Stand-in for DevExpress XtraReports 8.3 (DevExpress.Data, DevExpress.XtraPrinting and DevExpress.XtraReports), which
// no package registry here serves: only the types and members that the reporting library calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.Data
{
    /// <summary>Gives the names that the report designer's Data Field dialog shows</summary>
    public interface IDisplayNameProvider
    {
        string GetDataSourceDisplayName();
        string GetFieldDisplayName(string[] fieldAccessors);
        string GetObjectDisplayName(string path);
    }
}

namespace DevExpress.XtraPrinting
{
    public struct PaddingInfo
    {
        /// <summary>
        /// This stub ignores its arguments, unlike DevExpress, whose PaddingInfo keeps the four
        /// sides and the dpi.
        /// </summary>
        public PaddingInfo(int left, int right, int top, int bottom, float dpi)
        {
        }
    }

    public enum TextAlignment
    {
        MiddleLeft
    }
}

namespace DevExpress.XtraReports.Localization
{
    public enum ReportStringId
    {
        CatBehavior
    }
}

namespace DevExpress.XtraReports
{
    public class SRCategoryAttribute : CategoryAttribute
    {
        public SRCategoryAttribute(Localization.ReportStringId id) : base(id.ToString())
        {
        }
    }
}

namespace DevExpress.XtraReports.Serialization
{
    /// <summary>Keeps a control's serialized values by name</summary>
    public class XRSerializer
    {
        public void SerializeEnum(string name, Enum value)
        {
            mValues[name] = value;
        }

        public void SerializeString(string name, string value)
        {
            mValues[name] = value;
        }

        public Enum DeserializeEnum(string name, Type type, Enum defaultValue)
        {
            object lValue;
            return mValues.TryGetValue(name, out lValue) ? (Enum)Enum.ToObject(type, lValue) : defaultValue;
        }

        public string DeserializeString(string name, string defaultValue)
        {
            object lValue;
            return mValues.TryGetValue(name, out lValue) ? (string)lValue : defaultValue;
        }

        private readonly Dictionary<string, object> mValues = new Dictionary<string, object>();
    }
}

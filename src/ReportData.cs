using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using DevExpress.Data;
using DevExpress.XtraReports.UI;

using OblaVo.Bacchus.BusinessObjects.Common;
using OblaVo.Bacchus.BusinessObjects.Security;
using OblaVo.CommonInterfaces;

namespace OblaVo.Bacchus.Common.Reporting
{
    /// <summary>Contains data of a specific type as well as ILabelCustomisationProvider to provide usefull information on data fields and entities
    /// <para>Available interface: IReportData</para></summary>
    public class ReportData : CommonStructures.TypedList, IReportData, IDisplayNameProvider
    {
        /// <summary>
        /// data must be a CommonStructures.TypedList, since its ItemType sets this list's item
        /// type. NativeData keeps the source list whether or not its items are copied in.
        /// </summary>
        public ReportData(ITypedList data, bool all, ILabelCustomisationProvider labelProvider) : this((data as CommonStructures.TypedList).ItemType, labelProvider)
        {
            NativeData = data as IList;
            // When all is false this list starts empty, and the source items are reachable only
            // through NativeData.
            if (all)
            {
                AddRange(data as ICollection);
            }
        }
            
        public ReportData(Type type, ILabelCustomisationProvider labelProvider) : base(type)
        {
            mLabelCustomisationProvider = labelProvider;
        }

        /// <summary>Gets the display name for the specified field accessors path as seen in the Data Field
        /// dialog.</summary>
        /// <param name="fieldAccessors">The field accessors.</param>
        /// <returns>The display name for the specified field accessors path.</returns>
        /// <example>
        /// For example, consider the field accessors Occurrence.Description.
        /// The <see cref="GetFieldDisplayName"/> method will return a display string of "Occurrence Description" for report
        /// data sourced from incidents.
        /// </example>
        /// <remarks>
        /// The field accessors param can be quite arbitrarily constructed and do not necessarily have to relate to
        /// specific fields on the underlying data, as per the following example:
        /// <code>
        /// reportData.GetFieldDisplayName(new[] {"Occurrence", "ShowProfiles"});
        /// </code>
        /// </remarks>
        public string GetFieldDisplayName(string[] fieldAccessors)
        {
            // Accessors are joined with dots, so {"Occurrence", "Description"} becomes
            // "Occurrence.Description". Aggregate without a seed throws on an empty array.
            return DoGetFieldName(this, fieldAccessors.Aggregate((s,t)=> s + '.' + t));
        }

        /// <summary>Gets a display string representing the current data source.</summary>
        /// <returns>A display string representing the current data source.</returns>
        /// <example>
        /// For example, if the report data is sourced from incidents, this method will return a display string of
        /// "Incident".
        /// </example>
        public string GetDataSourceDisplayName()
        {
            return DoGetListName(this);
        }

        /// <summary>Gets the display name for the specified object path.</summary>
        /// <param name="path">The object path.</param>
        /// <returns>The display name for the specified object path.</returns>
        /// <remarks>
        /// This method is defined by the <see cref="IDisplayNameProvider"/> interface and is used by the DevExpress
        /// Data Field dialog to display friendly names when showing the data fields for the current report data.
        /// </remarks>
        public string GetObjectDisplayName(string path)
        {
            return DoGetFieldName(this, path);
        }

        /// <summary>Initilizes the default value for the control's Text property.</summary>
        /// <param name="control">The control.</param>
        public void InitFieldName(XRControl control)
        {
            DoInitFieldName(control);
        }
    
        /// <summary>Delivers the value of a particular Bacchus field, decoded from its internal enumerated list
        /// representation to the text displayed in the application.</summary>
        /// <param name="input">The value displayed in the application.</param>
        /// <returns>The resoved value of the field.</returns>
        public virtual string GetTextValue(string input)
        {
            return input;
        }

        /// <summary>
        /// Returns null for an empty path and for a path whose last segment is a system field.
        /// Other names are resolved once per field path and then served from mDisplayNames.
        /// </summary>
        protected virtual string DoGetFieldName(ReportData data, string path)
        {
            if (string.IsNullOrEmpty(path) || IsSystemField(GetLastPart(path)))
            {
                return null;
            }

            string fieldPath = DoGetFieldPath(data, path);
            string result;
            if (!mDisplayNames.TryGetValue(fieldPath, out result))
            {
                result = DoGetLabel(fieldPath);
                // A trailing dot marks a path ending in a class-typed property (see
                // DoGetFieldPath), so the label is wrapped, e.g. "(Occurrence)".
                if (fieldPath.EndsWith("."))
                {
                    result = string.Format("({0})", result);
                }
                // Display names are kept unique across the cache. Each clash appends a space, so a
                // second "Description" becomes "Description " and a third gets two spaces.
                while (mDisplayNames.ContainsValue(result))
                {
                    result += ' ';
                }
                mDisplayNames.Add(fieldPath, result);
            }
            return result;
        }

        /// <summary>
        /// Builds "Root.Type.field" from a dotted path. Every segment but the last is replaced by
        /// its property's item type name without a "Proxy" suffix, and the last stays as given. For
        /// example, root IncidentProxy with path "Occurrence.Description", where Occurrence is an
        /// OccurrenceProxy, gives "Incident.Occurrence.Description".
        /// </summary>
        protected virtual string DoGetFieldPath(ReportData data, string path)
        {
            StringBuilder result = new StringBuilder(DoGetRootTypeName(data));
            result.Append('.');
            PropertyDescriptor descriptor = null;
            PropertyDescriptor[] accessors = null;
            string[] parts = path.Split('.');
            int index = 0;
            foreach (string part in parts)
            {
                // Each segment is looked up among the properties reached by the previous one. Find
                // is case-sensitive here.
                descriptor = data.GetItemProperties(accessors).Find(part, false);
                accessors = new[] { descriptor };
                result.Append(index < parts.Length - 1 ? this.RemoveSuffix(data.GetItemType(accessors).Name, "Proxy") : part);
                // After the last segment a '.' is added only when its type is a class other than
                // string, so entity-valued fields end with a dot.
                bool appendSeparator = (++index < parts.Length);
                if (!appendSeparator && descriptor != null)
                {
                    Type propertyType = descriptor.PropertyType;
                    appendSeparator = (propertyType.Name != "String"
                            && propertyType.IsClass);
                }
                if (appendSeparator)
                {
                    result.Append('.');
                }
            }
            return result.ToString();
        }

        protected virtual string DoGetLabel(string path) { return mLabelCustomisationProvider.GetLabel(path, false, true); }

        protected virtual string DoGetListName(ReportData data)
        {
            return DoGetLabel(this.DoGetRootTypeName(data));
        }

        /// <summary>
        /// The root name is the item type name with one trailing "Proxy" removed, e.g.
        /// "IncidentProxy" gives "Incident".
        /// </summary>
        protected virtual string DoGetRootTypeName(ReportData data)
        {
            string name = data.GetItemType(null).Name;
            return RemoveSuffix(name, "Proxy");
        }

        /// <summary>
        /// Only one occurrence, and only at the end, is removed, e.g. "ProxyProxy" gives "Proxy".
        /// </summary>
        protected virtual string RemoveSuffix(string value, string stringToRemove)
        {
            return value.EndsWith(stringToRemove) ? value.Substring(0, value.Length - stringToRemove.Length) : value;
        }

        /// <summary>
        /// Only a binding on Text is used, and its DataSource is passed rather than this instance.
        /// Controls without one keep their text.
        /// </summary>
        protected virtual void DoInitFieldName(XRControl control)
        {
            XRBinding binding = control.DataBindings["Text"];
            if (binding != null)
            {
                control.Text = DoGetFieldName(binding.DataSource as ReportData, binding.DataMember);
            }
        }

        /// <summary>
        /// Checks run in order: the Incidents-dependent fields when unlicensed, then Stages on
        /// OccurrenceIncident, then the pattern list.
        /// </summary>
        protected virtual bool IsSystemField(string field)
        {
            if (!IsIncidentsLicenced && mOccurrenceDependantFields.Any(fieldname => fieldname == field))
            {
                return true;
            }
            if ((field.Equals("Stages", StringComparison.InvariantCultureIgnoreCase)) &&
                (ItemType.Name.Equals("OccurrenceIncident", StringComparison.InvariantCultureIgnoreCase) ||
                ItemType.Name.Equals("OccurrenceIncidentProxy", StringComparison.InvariantCultureIgnoreCase)))
            {
                //ignore collection of Stages from OccurrenceIncident
                return true;
            }
            // Patterns match anywhere in the name unless anchored with ^ and $. So "Version" also
            // hides "VersionNumber", and ".*ID" hides any name containing "ID". Matching is
            // case-sensitive.
            return mSystemFields.Any(pattern => Regex.IsMatch(field, pattern));
        }

        /// <summary>Gets a value indicating whether the Incidents module is currently licenced.</summary>
        /// <value><c>true</c> if the Incidents module is currently licenced, otherwise <c>false</c>.</value>
        public bool IsIncidentsLicenced
        {
            // The licence is queried once per instance and then cached, so a later licence change
            // is not seen by this object.
            get
            {
                if (!mHaveCheckedLicense)
                {
                    //Just check incident module is licenced
                    mIncidentsIsLicenced = LicenceDisplayInfo.GetLicenceDisplayInfo().IsFeatureEnabled(BooleanKeyType.Incidents);
                    mHaveCheckedLicense = true;
                }

                return mIncidentsIsLicenced;
            }
        }

        private static string GetFirstPart(string s)
        {
            return mFirst.Match(s).Result("${first}");
        }

        /// <summary>
        /// Returns the text after the last dot, e.g. "Occurrence.Description" gives "Description".
        /// A path without dots is returned whole, and one ending in a dot gives "".
        /// </summary>
        private static string GetLastPart(string s)
        {
            return mLast.Match(s).Result("${last}");
        }

        /// <summary>
        /// These are treated as system fields only while Incidents is not licensed.
        /// </summary>
        private static readonly string[] mOccurrenceDependantFields = new[] { "OccurrenceIncidentStageDescription" };
        /// <summary>
        /// Each entry is a regular expression tested against the last path segment.
        /// </summary>
        private static readonly string[] mSystemFields = new[] {
            "_.*",
            "BrokenRulesCollection",
            "BrokenRulesString",
            "CalculatedPath",
            "Can[A-Z].*",
            "Changes",
            "ContainsWarnings",
            "CurrencySymbol",
            "DataFieldList",
            "^Definition$",
            "DeletableManagedAttachments",
            "EditLevel",
            "ExtendedSecurityInfo",
            "EquipmentItems",
            "FriendlyName",
            ".*ID",
            "IsChild",
            "IsDirty",
            "IsHierarchical",
            "IsNew",
            "IsReadOnly",
            "IsSavable",
            "IsThisDirty",
            "IsUpdating",
            "IsValid",
            "IsVisible",
            "^Key$",
            ".*Loaded",
            "ManagedDeletePaths",
            "OccurrenceProxy",
            "OccurrenceTransferQueue",
            "OwnedCollections",
            "OwnedObjects",
            "ParentCollection",
            "RaisedByExternal",
            "ReauthenticationRequired",
            "SaveAsChild",
            "SignatureData",
            "UpdatedList",
            "UpdatedObjectsList",
            "Version",
            "WarningsCollection",
            "WasSignatureFailureUserLoggedOut",
            ".*DocumentRevisionStatus.*",
            "ReviewDateValue",
            "StageWorkflows"
        };
        private readonly ILabelCustomisationProvider mLabelCustomisationProvider;
        private static readonly Regex mFirst = new Regex(@"(?<first>[^.]*)(?<rest>\..*)?", RegexOptions.Compiled);
        private static readonly Regex mLast = new Regex(@"(?<rest>.*\.)?(?<last>[^.]*)", RegexOptions.Compiled);
        private bool mIncidentsIsLicenced = false;
        private bool mHaveCheckedLicense = false;
        /// <summary>
        /// Maps field path to display name. It is never cleared, so names stay fixed for this
        /// object's lifetime.
        /// </summary>
        private Dictionary<string, string> mDisplayNames = new Dictionary<string, string>();

    }
}

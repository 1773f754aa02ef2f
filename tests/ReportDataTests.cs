/*
 * Tests of ReportData, which turns member paths of a proxy type tree into the names that the
 * report designer shows. The Labels provider answers with the last part of each path and records
 * every path it is asked for, so a test can check both the names and which label lookups
 * ReportData made. Further tests cover a ReportData made from a TypedList and SimpleReports'
 * resource lookup.
 */
using System.Collections.Generic;

using OblaVo.Bacchus.Common.Reporting;
using OblaVo.CommonInterfaces;
using OblaVo.CommonStructures;
using Xunit;

namespace OblaVo.Bacchus.Common.Reporting.Tests
{
    public class OccurrenceProxy
    {
        public string Description { get; set; }
    }

    public class ScopeItemProxy
    {
        public string Type { get; set; }
    }

    public class IncidentProxy
    {
        public string Description { get; set; }
        public OccurrenceProxy Occurrence { get; set; }
        public List<ScopeItemProxy> AuditScopeItemsCollection { get; set; }
        public List<ScopeItemProxy> Stages { get; set; }
        public HashSet<OccurrenceProxy> Occurrences { get; set; }
    }

    public class OccurrenceIncident
    {
        public List<ScopeItemProxy> Stages { get; set; }
    }

    /// <summary>The caller's labels: the last part of a path, and a key in brackets</summary>
    public class Labels : ILabelCustomisationProvider
    {
        /// <summary>
        /// Filled in call order; each test gets a new instance, so the list starts empty and the
        /// assertions on it count exactly the lookups made by that test.
        /// </summary>
        public readonly List<string> Paths = new List<string>();

        public string GetLabel(string path, bool plural, bool includeParent)
        {
            Paths.Add(path);
            // TrimEnd first, so a path ending in a dot such as "Incident.Stages." gives "Stages"
            // rather than an empty last part.
            string[] lParts = path.TrimEnd('.').Split('.');
            return lParts[lParts.Length - 1];
        }

        public string GetLabel(string key)
        {
            // The brackets make a relabelled value visible: applying it twice gives
            // "[[Internal]]", which SimpleReportTests relies on.
            return "[" + key + "]";
        }
    }

    public class ReportDataTests
    {
        private readonly Labels mLabels = new Labels();

        [Fact]
        public void FieldPathsRunFromTheRootTypeThroughEachPropertyType()
        {
            ReportData lData = new ReportData(typeof(IncidentProxy), mLabels);

            Assert.Equal("Incident", lData.GetDataSourceDisplayName());
            Assert.Equal("Description", lData.GetFieldDisplayName(new[] { "Occurrence", "Description" }));
            Assert.Equal("Type", lData.GetObjectDisplayName("AuditScopeItemsCollection.Type"));
            Assert.Equal("Description", lData.GetObjectDisplayName("Occurrences.Description"));
            // Four names are asked for but only three paths appear. Each path uses a type's name
            // without its Proxy ending, and the list property's element type becomes "ScopeItem".
            // "Occurrences.Description" is expected to cost no new lookup, because its HashSet
            // element type gives the same path as "Occurrence.Description".
            Assert.Equal(new[] { "Incident", "Incident.Occurrence.Description", "Incident.ScopeItem.Type" }, mLabels.Paths);
        }

        [Fact]
        public void ObjectsAreInParenthesesAndEqualNamesAreKeptApart()
        {
            ReportData lData = new ReportData(typeof(IncidentProxy), mLabels);

            Assert.Equal("(Occurrence)", lData.GetObjectDisplayName("Occurrence"));
            Assert.Equal("Description", lData.GetObjectDisplayName("Occurrence.Description"));
            // The trailing space keeps the root Description apart from Occurrence.Description,
            // which still gets no space when it is asked for again afterwards.
            Assert.Equal("Description ", lData.GetObjectDisplayName("Description"));
            Assert.Equal("Description", lData.GetObjectDisplayName("Occurrence.Description"));
        }

        [Fact]
        public void SystemFieldsHaveNoName()
        {
            ReportData lData = new ReportData(typeof(IncidentProxy), mLabels);

            Assert.False(lData.IsIncidentsLicenced);
            // These system members are expected to have no name at all, whether at the root or
            // under a nested object.
            Assert.Null(lData.GetObjectDisplayName("IsDirty"));
            Assert.Null(lData.GetObjectDisplayName("Occurrence.OccurrenceID"));
            Assert.Null(lData.GetObjectDisplayName("OccurrenceIncidentStageDescription"));
            Assert.Equal("(Stages)", lData.GetObjectDisplayName("Stages"));
            // The same property name is expected to be named under IncidentProxy but to give null
            // under OccurrenceIncident, without asking the provider for a label, as the single
            // recorded path shows.
            Assert.Null(new ReportData(typeof(OccurrenceIncident), mLabels).GetObjectDisplayName("Stages"));
            Assert.Equal(new[] { "Incident.Stages." }, mLabels.Paths);
        }

        [Fact]
        public void ReportDataFromATypedListCopiesItsItemsOnlyWhenAll()
        {
            TypedList lSource = new TypedList(typeof(IncidentProxy)) { new IncidentProxy(), new IncidentProxy() };

            // The bool decides whether the source's items are copied; NativeData keeps the source
            // list either way.
            ReportData lAll = new ReportData(lSource, true, mLabels);
            ReportData lNone = new ReportData(lSource, false, mLabels);

            Assert.Equal(typeof(IncidentProxy), lAll.ItemType);
            Assert.Equal(lSource.ToArray(), lAll.ToArray());
            Assert.Same(lSource, lAll.NativeData);
            Assert.Empty(lNone);
            Assert.Same(lSource, lNone.NativeData);
            // A value is expected back unchanged, not wrapped in the brackets that
            // Labels.GetLabel(key) would add.
            Assert.Equal("Minor", ((IReportData)lAll).GetTextValue("Minor"));
        }

        [Fact]
        public void MissingResourceStringIsNull()
        {
            Assert.Null(SimpleReports.GetResourceString("NoSuchName"));
        }
    }
}

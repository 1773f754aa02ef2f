namespace OblaVo.CommonInterfaces
{
    /// <summary>Provides the labels that the application shows for its fields, entities and values; handed in by the
    /// caller of the reporting library</summary>
    public interface ILabelCustomisationProvider
    {
        /// <summary>Gets the label for a field or entity path such as "Incident.Occurrence.Description".</summary>
        string GetLabel(string path, bool plural, bool includeParent);

        /// <summary>Gets the label for a value or key.</summary>
        string GetLabel(string key);
    }
}

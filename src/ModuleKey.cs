namespace OblaVo.Bacchus.BusinessObjects.CommonTypes
{
    /// <summary>The application's modules that a report belongs to</summary>
    public enum ModuleKey
    {
        /// <summary>
        /// Value 0, the default of any ModuleKey field that is not set.
        /// </summary>
        Undefined,
        Incidents,
        Audits
    }
}

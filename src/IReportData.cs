namespace OblaVo.Bacchus.Common.Reporting
{
    /// <summary>Provides access to information related to a generic underlying report data</summary>
    /// <seealso cref="ReportData"/>
    public interface IReportData
    {
        /// <summary>Delivers the value of a particular Bacchus field, decoded from its internal enumerated list
        /// representation to the text displayed in the application.</summary>
        /// <param name="input">The value displayed in the application.</param>
        /// <returns>The resoved value of the field.</returns>
        string GetTextValue(string input);
    }
}

/*
 * Names the report-level values a special field can display, from the report title through to the
 * selection criteria.
 */
namespace OblaVo.Bacchus.Common.Reporting.XRControls
{
    #region SpecialField enum

    public enum SpecialField : int
    {
        ReportTitle,
        ModuleName,
        Author,
        QPulseUserName,
        DateCreated,
        DateModified,
        SelectionCriteria
    }

    #endregion
}

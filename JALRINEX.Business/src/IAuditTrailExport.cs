namespace JALRINEX.Business
{
    /// <summary>
    /// Export of the audit trail search.
    /// </summary>
    public interface IAuditTrailExport
    {
        /// <summary>
        /// Gets the export audit trail list.
        /// </summary>
        /// <param name="search">The search.</param>
        /// <returns>The audit trail list.</returns>
        JALRINEX.Models.ReportExportModel GetExportAuditTrailList(JALRINEX.Models.AuditTrailModel search);
    }
}

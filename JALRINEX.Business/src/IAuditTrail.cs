using System.Collections.Generic;

namespace JALRINEX.Business
{
    /// <summary>
    /// Searches audit trail entries and supplies their lookups.
    /// </summary>
    public interface IAuditTrail
    {
        /// <summary>
        /// Gets the audit trail list.
        /// </summary>
        /// <param name="search">The search.</param>
        /// <returns>The lists of audit trails.</returns>
        IEnumerable<JALRINEX.Models.AuditTrailListModel> GetAuditTrailList(JALRINEX.Models.AuditTrailModel search);

        /// <summary>
        /// Gets the look ups for audi trail.
        /// </summary>
        /// <returns></returns>
        JALRINEX.Models.ResultModel GetLookUpsforAudiTrail();
    }
}

using System.Collections.Generic;

namespace JALRINEX.Business
{
    /// <summary>
    /// Audit detail lookups within one audit header.
    /// </summary>
    public interface IAuditDetail
    {
        /// <summary>
        /// Gets the audit detail look up.
        /// </summary>
        /// <param name="auditheardId">The auditheard identifier.</param>
        /// <returns>The list of audit detail look ups..</returns>
        IEnumerable<JALRINEX.Models.BaseLookup> getAuditDetailLookUp(int auditheardId);
    }
}

using System.Collections.Generic;

namespace JALRINEX.Business
{
    /// <summary>
    /// Audit header lookups for one screen.
    /// </summary>
    public interface IAuditHeader
    {
        /// <summary>
        /// Get Look up the Audit Header
        /// </summary>
        /// <param name="ScreenId">The screen identifier.</param>
        /// <returns>The lists of audit headers.</returns>
        IEnumerable<JALRINEX.Models.BaseLookup> getAuditHeaderLookUp(int ScreenId);
    }
}

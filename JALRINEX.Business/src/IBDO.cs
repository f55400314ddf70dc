using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    /// <summary>
    /// BDO maintenance, lookups by source, and a grid view.
    /// </summary>
    public interface IBDO
    {
        /// <summary>
        /// Save and Update BDO
        /// </summary>
        /// <param name="BDO"></param>
        /// <returns></returns>
        ResponseModel Save(BDOModel BDO);

        /// <summary>
        /// Get the List of BDO
        /// </summary>
        /// <returns>BDO detail List</returns>
        IEnumerable<BDOModel> GetBDOList();

        /// <summary>
        /// Get List of BDO by Source Id
        /// </summary>
        /// <param name="sourceId"></param>
        /// <returns></returns>
        IEnumerable<BaseLookup> GetBDObySourceId(int sourceId);

        /// <summary>
        /// Gets all BDOList for grid.
        /// </summary>
        /// <param name="gridparam">The gridparam.</param>
        /// <returns>The list of account code.</returns>
        IEnumerable<BDOModel> GetBDOListGrid(GridParameters gridparam);
    }
}

using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    /// <summary>
    /// Stored batch order transmission files.
    /// </summary>
    public interface IBatchOrderTransmission
    {
        /// <summary>
        /// Get BatchOrderdetails order by gross amout desc
        /// </summary>
        /// <returns>return value of BatchOrderdetails order by gross amount desc</returns>
        DocumentLiteModel GetBatchOrderFileByName(string fileName);
        /// <summary>
        /// Get Batch Order list.
        /// </summary>
        /// <returns>The list of batch order transmissions.</returns>
        IEnumerable<BatchOrderTransmissionModel> GetBatchOrderList();
    }
}

using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    /// <summary>
    /// Reads back the stored aging and report files saved by the batch jobs.
    /// </summary>
    public interface ICITAximReport
    {
        /// <summary>
        /// Gets the aximreport by id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>The document lite model.</returns>
        DocumentLiteModel GetAximReportById(int id);

        /// <summary>
        /// Gets the aximreport summary.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>The list of IXRERIA Axim Reports.</returns>
        IEnumerable<IxreriaAximListModel> GetAximReportList(IxreriaAximReportSearchModel model);
    }
}

using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    /// <summary>
    /// Chargeback lookups, filtered list and export.
    /// </summary>
    public interface IChargeBack
    {

        /// <summary>
        /// Get chargebacks screen LookUp
        /// </summary>
        ResultModel getChargeBackLookUps();

        /// <summary>
        /// Gets/Filters the details of charge back list.
        /// </summary>
        /// <param name="chargebacksearch">The list of search criteria values to be sent to GetChargeBackList stored procedure.</param>
        IEnumerable<ChargeBackListModel> GetChargeBackFilteredList(ChargeBackSearchModel chargebacksearch);



        /// <summary>
        /// Export chargeback details. 
        /// </summary>
        /// <param name="search">The search criteria of Chargeback to be sent to stored procedure ExportChargeBackList . </param>
        /// <returns>The ReportExportModel summary</returns>
        ReportExportModel ExportChargeBackReport(ChargeBackSearchModel search);
        
    }
}

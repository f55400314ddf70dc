/*
 * Charge-back report contract over Invoice, keyed by int. It declares a customer-name lookup for
 * one client id, plus customer-level and invoice-level grid lists that share the
 * ChargeBackReportFiltersModel filter. It also has a filtered list from a ChargeBackSearchModel
 * and a report list built from a ChargeBackReportModel.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;


namespace JALRINEX.Repository
{
    public interface IChargeBackReportRepository : IRepository<Invoice, int>
    {
        IEnumerable<BaseLookup> GetChargeBackCustomerNameLookUp(int clientId);
        IEnumerable<ChargeBackReportModelGrid1> GetChargeBackFilteredCustomerList(ChargeBackReportFiltersModel chargebacksearch);
        IEnumerable<ChargeBackReportModelGrid2> GetChargeBackFilteredInvoiceList(ChargeBackReportFiltersModel chargebacksearch);
        IEnumerable<ChargeBackListModel> getChargeBackFilteredData(ChargeBackSearchModel search);
        IEnumerable<ChargeBackReportModel> GetChargeBackReportList(ChargeBackReportModel chargebackmodel);
    }
}

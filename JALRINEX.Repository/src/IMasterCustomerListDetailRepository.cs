/*
 * Extends the int-keyed generic repository over MasterCustomerListModel. It adds a filtered list
 * and an export list, both taking the same MasterCustomerSearchModel, two aging lists (IXRERIA
 * summary and AXIM), and the DBA name and address list for one customer.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IMasterCustomerListDetailRepository : IRepository<MasterCustomerListModel, int>
    {
        IEnumerable<MasterCustomerListModel> GetMasterCustomerFilteredList(MasterCustomerSearchModel cust);

        IEnumerable<MasterCustomerExportListModel> GetMasterCustomerExportList(MasterCustomerSearchModel cust);

        List<IXRERIASummaryBalanceAgingModel> GetIXRERIAAgingList();

        List<AXIMAgingModel> GetAXIMAgingList();

        IEnumerable<MasterCustomerNameAddressModel> GetDBACustomerList(int customerId);

    }
}

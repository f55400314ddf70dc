/*
 * Declares per-customer statement report data and the list of that customer's contact emails, both
 * keyed by customer id.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICustomerStatementRepository : IRepository<CustomerDetail, int>
    {
        CustomerStatementModel GetCustomerStatementReportData(int customerId);

        List<CustomerContactsEmailModel> getCustomerContactsEmails(int customerId);
    }
}

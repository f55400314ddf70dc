/*
 * Declares customer aging operations: an export and a query that both take a CustomerAgingModel
 * search, plus a past due lookup list.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface ICustomerAging
    {   
        ReportExportModel ExportCustomerAgingReport(CustomerAgingModel search);

        ResultModel GetCustomerAging(CustomerAgingModel customerAgingSearch);

        IEnumerable<BaseLookup> GetPastDueList();
    }
}

/*
 * Declares the aging-report queries. Each of its four read methods takes the same
 * ARAgingSearchModel and returns a sequence of ARAgingListModel rows, at client, customer, invoice
 * or export level.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;
using Ninject;

namespace JALRINEX.Repository
{
    public interface IARAgingReportRepository
    {
        IEnumerable<ARAgingListModel> getARAgingClientDetail(ARAgingSearchModel arAgingSearch);
        IEnumerable<ARAgingListModel> getARAgingCustomerDetail(ARAgingSearchModel arAgingSearch);
        IEnumerable<ARAgingListModel> getARAgingInvoiceDetail(ARAgingSearchModel arAgingSearch);
        IEnumerable<ARAgingListModel> getARAgingExportData(ARAgingSearchModel arAgingSearch);
    }
}

/*
 * Serves surcharge reports. The customer, client and export views all take one
 * SurchargeReportSearchModel and return SurchageReportListModel rows. The client-list view takes a
 * ClientSurchargeReportModel and returns SurchageReportLiteListModel rows.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface ISurchargeReportRepository
    {
        IEnumerable<SurchageReportListModel> GetCustomerSurchargeReport(SurchargeReportSearchModel reportFilter);
        IEnumerable<SurchageReportListModel> GetClientSurchargeReport(SurchargeReportSearchModel reportFilter);
        IEnumerable<SurchageReportListModel> GetSurchargeReportForExport(SurchargeReportSearchModel reportFilter);

        IEnumerable<SurchageReportLiteListModel> GetSurchargeReportOnClientList(ClientSurchargeReportModel reportFilter);
    }
}

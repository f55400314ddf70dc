/*
 * Declares surcharge reporting: a search and an export from one SurchargeReportSearchModel, plus a
 * client-level list taken from a ClientSurchargeReportModel.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;
using AutoMapper;

namespace JALRINEX.Business
{
   public interface ISurchargeReport
    {
       ResultModel GetSurchargeReport(SurchargeReportSearchModel surchargeSearch);
       ReportExportModel ExportSurchargeReport(SurchargeReportSearchModel surchargeSearch);

       IEnumerable<SurchageReportLiteListModel> GetSurchargeReportOnClientList(ClientSurchargeReportModel surchargeSearch);
    }
}

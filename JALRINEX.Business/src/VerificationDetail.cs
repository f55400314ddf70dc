/*
 * Serves a verification detail screen by building its dropdown lookups, running its search and
 * preparing an export request. GetLookup merges lists from the injected account executive and
 * client services with three enum lists built locally as text/value pairs. GetVerificationDetail
 * passes one search model to two repository queries and returns both results under fixed keys.
 * ExportVerificationDetail fetches the export rows and wraps them with the file, dataset, report
 * definition and page settings a report renderer uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using static JALRINEX.Models.GlobalEnums;

namespace JALRINEX.Business
{
    public class VerificationDetail : IVerificationDetail
    {
        public IAccountExecutive AccountExecutive { get; set; }
        public IClientDetail ClientDetail { get; set; }
        public ICustomerDetail CustomerDetail { get; set; }
        public IVerificationDetailRepository Repository { get; set; }

        public VerificationDetail(IAccountExecutive accountExecutive, IClientDetail clientDetail, ICustomerDetail customerDetail, IVerificationDetailRepository repository)
        {
            this.Repository = repository;
            this.AccountExecutive = accountExecutive;
            this.ClientDetail = clientDetail;
            this.CustomerDetail = customerDetail;
        }
        public ResultModel GetLookup()
        {
            // Lookups is filled with a collection initializer, which calls Add on the dictionary
            // ResultModel already holds instead of assigning a new one, so ResultModel must create
            // Lookups itself; callers read each list back by these five key names.
            return new ResultModel
            {
                Lookups = {
                                    {  "AccountExecutiveList", this.AccountExecutive.GetAccountExecutiveforLookup() },
                                    {  "ClientNameList", this.ClientDetail.GetClientforLookup()  },
                                    {  "StatusList", GetStatusList() },
                                    {  "BorrowingvsNonBorrowing", GetBorrowingvsNonBorrowing() },
                                    {  "VerificationStatus", GetVerificationStatusList()}
                        }
            };
        }
        public IEnumerable<BaseLookup> GetStatusList()
        {
            // Each Status member becomes one entry with its description as text and its underlying
            // integer as a string, so a member with value 2 yields value "2". Enum.GetValues
            // returns members sorted by value, and the query is deferred, so the list is rebuilt
            // each time it is enumerated.
            return
                (from Status item in Enum.GetValues(typeof(Status))
                 select new BaseLookup()
                 {
                     text = item.GetDescription(),
                     value = Convert.ToInt32(item).ToString()
                 });
        }
        public IEnumerable<BaseLookup> GetBorrowingvsNonBorrowing()
        {
            return
                (from BorrowingvsNonBorrowing item in Enum.GetValues(typeof(BorrowingvsNonBorrowing))
                 select new BaseLookup()
                 {
                     text = item.GetDescription(),
                     value = Convert.ToInt32(item).ToString()
                 });
        }
        public IEnumerable<BaseLookup> GetVerificationStatusList()
        {
            return
                (from VerificationStatus item in Enum.GetValues(typeof(VerificationStatus))
                 select new BaseLookup()
                 {
                     text = item.GetDescription(),
                     value = Convert.ToInt32(item).ToString()
                 });
        }
        public ResultModel GetVerificationDetail(VerificationDetailSearchModel verificationDetailSearch)
        {
            ResultModel result = new ResultModel();
            // Datas, unlike Lookups, is given a fresh dictionary here, and both queries get the
            // same search model so the totals and the rows reflect the same filter.
            result.Datas = new Dictionary<string, IEnumerable<dynamic>>();
            result.Datas.Add("VerificationTotalList", this.Repository.GetVerificationTotalList(verificationDetailSearch));
            result.Datas.Add("VerificationDetailList", this.Repository.GetVerificationDetailList(verificationDetailSearch));
            return result;
        }

        public ReportExportModel ExportVerificationDetail(VerificationDetailSearchModel search)
        {
            List<VerificationDetailListModel> data = new List<VerificationDetailListModel>();
            // ToList runs the export query once, so the report holds a fixed list instead of a
            // deferred query.
            data = this.Repository.GetVerificationDetailExportList(search).ToList();

            List<ReportParametersModel> Paraams = new List<ReportParametersModel>();

            // Only a null ReportType falls back to Excel; an empty string is passed on unchanged.
            // The report gets no parameters, and DeviceInfo asks for a 15 by 8 inch page with
            // half-inch top and bottom margins and one-inch side margins.
            ReportExportModel rem = new ReportExportModel()
            {
                FileName = "VerificationDetail",
                ReportType = (search.ReportType == null ? "Excel" : search.ReportType),
                ReportData = data,
                DataSetName = "dsVerificationDetail",
                ReportName = "rptVerificationDetail.rdlc",
                ReportParametersCollection = Paraams,
                DeviceInfo = "<DeviceInfo>" +
                                           "  <OutputFormat></OutputFormat>" +
                                           "  <PageWidth>15in</PageWidth>" +
                                           "  <PageHeight>8in</PageHeight>" +
                                           "  <MarginTop>0.5in</MarginTop>" +
                                           "  <MarginLeft>1in</MarginLeft>" +
                                           "  <MarginRight>1in</MarginRight>" +
                                           "  <MarginBottom>0.5in</MarginBottom>" +
                                           "</DeviceInfo>"
            };
            return rem;
        }
    }
}

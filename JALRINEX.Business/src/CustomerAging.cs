/*
 * Supplies customer-aging search results and report exports by combining repository queries with
 * enum-based lookup lists. A search can also fill lookups (surcharge customers from the
 * customer-detail service, plus past-due and recourse lists from enums) before it adds the aging,
 * client and invoice data sets. The export path normalises the search's literal "null" strings and
 * picks an Excel or PDF report template, then returns a ReportExportModel that ReportGenerator can
 * render.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using static JALRINEX.Models.GlobalEnums;

namespace JALRINEX.Business
{
    public class CustomerAging : ICustomerAging
    {
        public ICustomerAgingRepository Repository { get; set; }
        /// <summary>
        /// This is set only by the two-argument constructor; with the one-argument constructor it
        /// stays null, so a search with GetLookUps set would fail.
        /// </summary>
        public ICustomerDetail CustomerDetail { get; set; }

        /// <summary>
        /// constructor for Interface to injector.
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="customerDetail"></param>
        public CustomerAging(ICustomerAgingRepository repository, ICustomerDetail customerDetail)
        {
            this.Repository = repository;
            this.CustomerDetail = customerDetail;
        }

        /// <summary>
        /// constructor for Interface to injector.
        /// </summary>
        /// <param name="repository"></param>
        public CustomerAging(ICustomerAgingRepository repository)
        {
            this.Repository = repository;
        }
        
        /// <summary>
        /// Buisness method to get Customer Aging details, Customer Aging list details
        /// </summary>
        /// <param name="customerAgingSearch"></param>
        /// <returns></returns>
        public ResultModel GetCustomerAging(CustomerAgingModel customerAgingSearch)
        {
            ResultModel resultModel = new ResultModel();
            // Lookups are filled only on request, so later searches can skip the extra queries.
            if (customerAgingSearch.GetLookUps)
            {
                resultModel.Lookups.Add("SurchargeCustomerNameList", CustomerDetail.GetSurchargeCustomerforLookup());
                resultModel.Lookups.Add("PastDueList", GetPastDueList());
                resultModel.Lookups.Add("RecourseList", GetRecourseList());
            }

            // All three data sets are queried with the same search model, each through its own
            // repository call.
            resultModel.Datas = new Dictionary<string, IEnumerable<object>>();
            resultModel.Datas.Add("CustomerAgingList", this.Repository.getCustomerAgingDetail(customerAgingSearch));
            resultModel.Datas.Add("ClientList", this.Repository.getCustomerAgingClients(customerAgingSearch));
            resultModel.Datas.Add("InvoiceList", this.Repository.getCustomerAgingInvoices(customerAgingSearch));
            return resultModel;
        }

        /// <summary>
        /// Customer aging export to Excel or PDF report, will return list
        /// </summary>
        /// <param name="search"></param>
        /// <returns></returns>
        public ReportExportModel ExportCustomerAgingReport(CustomerAgingModel search)
        {
            try
            {
                // Callers may send the literal text "null"; it becomes a real null, except
                // PastDue, which becomes "0".
                search.InvoiceNo = search.InvoiceNo == "null" ? null : search.InvoiceNo;
                search.PONumber = search.PONumber == "null" ? null : search.PONumber;
                search.PastDue = search.PastDue == "null" ? "0" : search.PastDue;
                // "Excel" is stored as null here and turned back into "Excel" in the result, so a
                // request for "PDF" keeps "PDF" and gets rptCustomerAging_PDF.rdlc, while "Excel"
                // or no type gets rptCustomerAging.rdlc.
                search.ReportType = search.ReportType == "Excel" ? null : search.ReportType;
                List<CustomerAgingListModel> customeragingList = new List<CustomerAgingListModel>();
                customeragingList = this.Repository.getCustomerAgingExportData(search).ToList();

                List<ReportParametersModel> ReportParametersCollection = new List<ReportParametersModel>();
                ReportParametersCollection.Add(new ReportParametersModel()
                {
                    ParamaterName = "AsOfDate",
                    Value = search.AsofDate != null ? search.AsofDate.Value.ToString("MM/dd/yyyy") : DateTimeOffset.Now.ToString("MM/dd/yyyy")
                });

                return new ReportExportModel()
                {
                    FileName = "CustomerAgingReport",
                    ReportType = search.ReportType == null ? "Excel" : search.ReportType,
                    ReportData = customeragingList,
                    DataSetName = "dsCustomerAgingDataSet",
                    ReportName = search.ReportType == null || search.ReportType == "Excel" ? "rptCustomerAging.rdlc" : "rptCustomerAging_PDF.rdlc",
                    ReportParametersCollection = ReportParametersCollection,
                    DeviceInfo = "<DeviceInfo>  <OutputFormat></OutputFormat>  <PageWidth>23in</PageWidth>  <PageHeight>9in</PageHeight>  <MarginTop>0.5in</MarginTop>  <MarginLeft>1in</MarginLeft>  <MarginRight>1in</MarginRight>  <MarginBottom>0.5in</MarginBottom></DeviceInfo>"
                };
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Get past due List from global Enum
        /// </summary>
        /// <returns></returns>
        public IEnumerable<BaseLookup> GetPastDueList()
        {
            // Text and value are both the enum description, so the selected value sent back is the
            // description string, not the number.
            return Enum.GetValues(typeof(GlobalEnums.PastDueList)).Cast<PastDueList>().Select(x => new BaseLookup
            {
                text = x.GetDescription(),
                value = x.GetDescription()
            });
        }

        /// <summary>
        /// Get Recourse List from global Enum
        /// </summary>
        /// <returns></returns>
        public IEnumerable<BaseLookup> GetRecourseList()
        {
            return Enum.GetValues(typeof(GlobalEnums.Recourse)).Cast<Recourse>().Select(x => new BaseLookup
            {
                text = x.GetDescription(),
                value = Convert.ToInt32(x).ToString()
            });
        }
    }
}

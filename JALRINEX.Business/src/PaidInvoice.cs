/*
 * Reads paid invoices and paid customers through the paid-invoice repository and builds the export
 * description for the paid invoice report. Query methods pass a client id or a filter model
 * straight through. ExportPaidInvoiceReport loads the report rows and packs them with file name,
 * data set name, report template and page settings into a ReportExportModel for rendering
 * elsewhere.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class PaidInvoice : BaseBusiness, IPaidInvoice
    {
        public IPaidInvoiceRepository Repository { get; set; }
        public PaidInvoice(IPaidInvoiceRepository repository)
        {
            this.Repository = repository;
        }

        public IEnumerable<BaseLookupInt> GetPaidCustomerNameList(int clientId)
        {
            return Repository.GetPaidCustomerNameList(clientId);
        }
        public IEnumerable<PaidInvoiceModel> GetPaidCustomerList(int clientId)
        {
            return Repository.GetPaidCustomerList(clientId);

        }
        public IEnumerable<PaidInvoiceModel> GetPaidInvoiceList()
        {
            return Repository.GetPaidInvoiceList();

        }

        public IEnumerable<PaidInvoiceModel> GetCustomerListOnFilter(PaidInvoiceModel model)
        {
            // Runs the repository's customer filter query, not the invoice one.
            return Repository.GetPaidCustomerListOnFilter(model);
        }

        public IEnumerable<PaidInvoiceModel> GetPaidInvoiceListOnFilter(PaidInvoiceModel model)
        {
            return Repository.GetPaidInvoiceListOnFilter(model);
        }

        /// <summary>
        /// export paid invocie
        /// </summary>
        /// <param name="paidmodel"></param>
        /// <returns></returns>
        public ReportExportModel ExportPaidInvoiceReport(PaidInvoiceModel paidmodel)
        {
            try
            {
                // Assigns the Repository property, so this call and every later call on the
                // instance use a new PaidInvoiceRepository instead of the injected one.
                Repository = new PaidInvoiceRepository();
                List<PaidInvoiceModel> lstPaidInvoice = new List<PaidInvoiceModel>();
                lstPaidInvoice = Repository.GetPaidInvoiceReportList(paidmodel).ToList();
                // No report parameters are passed; the list stays empty.
                List<ReportParametersModel> parameters = new List<ReportParametersModel>();
                // A missing report type defaults to Excel, and only Excel uses the
                // PaidInvoice.rdlc template; the page is 23 by 9 inches with half-inch top and
                // bottom and one-inch side margins, and OutputFormat is left empty.
                return new ReportExportModel()
                {
                    FileName = "PaidInvoiceReport",
                    ReportType = paidmodel.reportType == null ? "Excel" : paidmodel.reportType,
                    ReportData = lstPaidInvoice,
                    DataSetName = "dsPaidInvoiceDataSet",
                    ReportName = (paidmodel.reportType == null || paidmodel.reportType == "Excel") ? "PaidInvoice.rdlc" : "null",
                    ReportParametersCollection = parameters,
                    DeviceInfo = "<DeviceInfo>" +
                                    "  <OutputFormat></OutputFormat>" +
                                    "  <PageWidth>23in</PageWidth>" +
                                    "  <PageHeight>9in</PageHeight>" +
                                    "  <MarginTop>0.5in</MarginTop>" +
                                    "  <MarginLeft>1in</MarginLeft>" +
                                    "  <MarginRight>1in</MarginRight>" +
                                    "  <MarginBottom>0.5in</MarginBottom>" +
                                    "</DeviceInfo>"
                };
            }
            catch (Exception)
            {
                // Rethrows with the original stack trace; the catch adds no handling of its own.
                throw;
            }
        }
    }
}

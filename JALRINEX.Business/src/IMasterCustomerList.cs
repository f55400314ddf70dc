using JALRINEX.Common;
using JALRINEX.Models;

using System.Collections.Generic;
using System.Data;
using System.Transactions;
using System.Linq.Expressions;
using JALRINEX.Models.Entities;
using JALRINEX.Utilities;
using JALRINEX.Repository;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace JALRINEX.Business
{
    /// <summary>
    /// Master customer list queries and exports.
    /// </summary>
    public interface IMasterCustomerList
    {
        /// <summary>
        /// export Master customer list Report 
        /// </summary>
        /// <param name="cust"></param>
        /// <returns></returns>
        ReportExportModel ExportMasterCustomerReport(MasterCustomerSearchModel cust);

        IEnumerable<MasterCustomerListModel> GetMasterCustomerList(MasterCustomerSearchModel cust);

        /// <summary>
        /// Returns a DataTable, which goes into a DataSet for the Excel and PDF renderers.
        /// </summary>
        DataTable ExportMasterCustomerReportDT(MasterCustomerSearchModel cust);

        /// <summary>
        /// export custommer details in excel
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        XLWorkbook ExportMasterCustomerInExcel(DataSet ds);

        /// <summary>
        /// export customer details in PDF
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="pdfDoc"></param>
        void RenderMasterCustomerInPDF(DataSet ds, iTextSharp.text.Document pdfDoc);

        /// <summary>
        /// Returns the DBA name and address rows for one customer.
        /// </summary>
        IEnumerable<MasterCustomerNameAddressModel> GetDBACustomerList(int customerId);
    }
}

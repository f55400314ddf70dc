/*
 * Declares a statement flow: report data from GetCustomerStatementReportData fits
 * SaveCustomerStatementFile, whose string result fits the filepath of the send method.
 */
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface ICustomerStatement
    {   

        ReportExportModel GetCustomerStatementReportData(int customerId);

        string SaveCustomerStatementFile(ReportExportModel rprt, string customerName);

        void sendCustomerStatementToContacts(int customerId, string customerName, string filepath);
    }
}

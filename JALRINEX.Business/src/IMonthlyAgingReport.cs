/*
 * Declares two exports, each taking a file name and a path and returning a string.
 */
namespace JALRINEX.Business
{
    public interface IMonthlyAgingReport
    {

        string ExportMonthlyARAgingReport(string filename, string path);

        string ExportMonthlyCustomerAgingReport(string filename, string path);
    }
}

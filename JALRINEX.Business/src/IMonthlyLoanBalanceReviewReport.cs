/*
 * Declares one export that takes a file name and a path and returns a string.
 */
namespace JALRINEX.Business
{
    public interface IMonthlyLoanBalanceReviewReport
    {
        string ExportMonthlyLoanBalanceReviewReport(string filename, string path);
    }
}

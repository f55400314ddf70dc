/*
 * Declares one export that takes a file name and a path and returns a string.
 */
namespace JALRINEX.Business
{
    public interface IMonthlyGLTrialBalanceReport
    {
        string ExportMonthlyGLTrialBalanceReport(string filename, string path);
    }
}

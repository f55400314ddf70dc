/*
 * Declares one export that takes a file name and a path and returns a string.
 */
namespace JALRINEX.Business
{
    public interface IDailySalesReport
    {
        string ExportDailySalesReport(string filename, string path);
    }
}

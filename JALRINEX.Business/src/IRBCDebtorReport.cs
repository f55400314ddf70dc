/*
 * Declares one export that takes a file name and a path and returns a string.
 */
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IRBCDebtorReport
    {
        string ExportZALVOLORDebtorReport(string filename, string path);
    }
}

/*
 * Declares one export that takes a file name and a path and returns a string.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using JALRINEX.Common;

namespace JALRINEX.Business.Batch_Process
{
    public interface IMonthlyVerificationReport
    {
         string ExportMonthlyVerificationReport(string filename, string path);
    }
}

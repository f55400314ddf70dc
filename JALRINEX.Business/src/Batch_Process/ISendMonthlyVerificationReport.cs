/*
 * Declares a monthly verification job with only generate and send steps and no dependency
 * properties.
 */
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business.Batch_Process
{
    public interface ISendMonthlyVerificationReport
    {
        void GenerateMonthlyVerificationReport();
        void sendReportToEmails(string filepath);
    }
}

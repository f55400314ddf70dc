/*
 * Returns monthly verification report rows, whose model type comes from the BatchProcessing models
 * namespace.
 */
using JALRINEX.Models.BatchProcessing;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IMonthlyVerificationReportRepository
    {
        IEnumerable<MonthlyVerificationReportListModel> GetMonthlyVerificationReport();
    }
}

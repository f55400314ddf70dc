/*
 * Returns weekly credit line data report rows; the call takes no filter argument.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IWeeklyCreditLineDataReportRepository
    {
        IEnumerable<WeeklyCreditLineDataModel> GetWeeklyCreditLineDataReport();
    }
}

/*
 * Returns verification report rows filtered by a VerificationReportSearchModel.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IVerificationReportRepository
    {
        IEnumerable<VerificationReportListModel> GetVerificationReportList(VerificationReportSearchModel model);
    }
}

/*
 * Serves verification detail data: the detail, total and export lists all take the same
 * VerificationDetailSearchModel and return VerificationDetailListModel rows.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IVerificationDetailRepository 
    {
        IEnumerable<VerificationDetailListModel> GetVerificationDetailList(VerificationDetailSearchModel model);
        IEnumerable<VerificationDetailListModel> GetVerificationTotalList(VerificationDetailSearchModel model);
        IEnumerable<VerificationDetailListModel> GetVerificationDetailExportList(VerificationDetailSearchModel model);
    }
}

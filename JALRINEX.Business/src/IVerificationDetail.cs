/*
 * Declares verification detail reads: a lookup, and a search and an export sharing one
 * VerificationDetailSearchModel.
 */
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IVerificationDetail
    {
        ResultModel GetLookup();
        ResultModel GetVerificationDetail(VerificationDetailSearchModel model);
        ReportExportModel ExportVerificationDetail(VerificationDetailSearchModel search);
    }
}

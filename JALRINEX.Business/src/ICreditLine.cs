/*
 * Declares a void save for credit line changes and a batch file-name query.
 */
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface ICreditLine
    {
        void Save(CreditLineModel creditLineChanges);

        BatchProcessModel GetFileNameToProcess();
    }
}

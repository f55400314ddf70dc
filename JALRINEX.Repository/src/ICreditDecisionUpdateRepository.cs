/*
 * Declares listing credit decision update entries and fetching one update file as a
 * DocumentLiteModel by file name.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface ICreditDecisionUpdateRepository
    {
        DocumentLiteModel GetCreditDecisionUpdateFileByName(string fileName);

        IEnumerable<CreditDecisionUpdateModel> GetCreditDecisionUpdateList();
    }
}

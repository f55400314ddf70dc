/*
 * Declares reads of credit decision updates: a document fetched by file name, and the full update
 * list.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface ICreditDecisionUpdate
    {
        DocumentLiteModel GetCreditDecisionUpdateFileByName(string fileName);

        IEnumerable<CreditDecisionUpdateModel> GetCreditDecisionUpdateList();
    }
}

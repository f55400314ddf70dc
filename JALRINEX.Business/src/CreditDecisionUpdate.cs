/*
 * Hands credit-decision update requests straight to its repository: the list of updates, and a
 * single file looked up by name, with no added logic.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public class CreditDecisionUpdate : ICreditDecisionUpdate
    {
        public ICreditDecisionUpdateRepository Repository { get; set; }

        public CreditDecisionUpdate(ICreditDecisionUpdateRepository repository)
        {
            this.Repository = repository;
        }

        /// <summary>
        /// The file name goes to the repository unchanged, and its DocumentLiteModel is returned as
        /// is.
        /// </summary>
        public DocumentLiteModel GetCreditDecisionUpdateFileByName(string fileName)
        {
            return Repository.GetCreditDecisionUpdateFileByName(fileName);
        }

        public IEnumerable<CreditDecisionUpdateModel> GetCreditDecisionUpdateList()
        {
            return Repository.GetCreditDecisionUpdateList();
        }
    }
}

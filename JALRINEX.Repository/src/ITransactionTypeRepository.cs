/*
 * Int-keyed TransactionType repository that adds save and a lookup list selected by an isClient
 * flag.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface ITransactionTypeRepository : IRepository<TransactionType, int>
    {
        void Save(TransactionType transactionType);
        IEnumerable<BaseLookup> GetTransactionLookup(bool isClient);
    }
}

/*
 * Serves transaction types as value and text lookup pairs and saves them, through a context the
 * constructor creates and assigns to both Entities and DbContext.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    public class TransactionTypeRepository : EntityFrameworkRepository<TransactionType, int>, ITransactionTypeRepository
    {
        public System.Data.Entity.DbContext Entities
        {
            get;
            set;
        }
        public TransactionTypeRepository()
        {
            this.Entities = new JALRINEX.Models.JALRINEXEntities();
            this.DbContext = Entities;
        }

        /// <summary>
        /// With isClient true only active types flagged IsClient are returned; with false every
        /// active type is returned, client or not. Each Id becomes the lookup value as text and the
        /// type name the display text.
        /// </summary>
        public IEnumerable<BaseLookup> GetTransactionLookup(bool isClient)
        {
            if (isClient)
            {
                var transctionList = Get().Where(x => x.IsActive == true && x.IsClient==isClient)
                    .Select(y => new BaseLookup { value = y.Id.ToString(), text = y.TransactionTypeName });
                return transctionList;
            }
            else
            {
                var transctionList = Get().Where(x => x.IsActive == true)
                .Select(y => new BaseLookup { value = y.Id.ToString(), text = y.TransactionTypeName });
                return transctionList;
            }
        }

        /// <summary>
        /// Updates the transaction type when it has an id, otherwise inserts it.
        /// </summary>
        public void Save(TransactionType transactionType)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                if (transactionType.Id > 0)
                {
                    Update(transactionType, true);
                }
                else
                {
                    Create(transactionType);
                }
                // One SaveChanges commits either the update or the insert through the unit of work
                // on the shared context.
                unitOfWork.SaveChanges();
            }
        }
    }
}

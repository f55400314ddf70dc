using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Linq;
using System.Transactions;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Class that contains the methods to handle EF operations related to ClientPricing
    /// </summary> 
    public class ClientPricingRepository : EntityFrameworkRepository<Pricing, int>, IClientPricingRepository
    {
        /// <summary>
        /// The entities.
        /// </summary>
        public DbContext Entities { get; set; }

        /// <summary>
        /// Get Audit Trail Repository
        /// </summary>
        public IAuditTrailRepository AuditTrailRepository { get; set; }

        public ClientPricingRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Saves the specified Client pricing.
        /// </summary>
        /// <param name="ClientPricing">The client pricing.</param>
        /// <returns></returns>
        public int Save(Pricing ClientPricing)
        {
            // The extra flag passed to UnitOfWork is passed only here; sub-loan saves do not pass
            // it.
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities, true))
            {
                // An Id above zero is taken as an existing row to update; zero or less creates a
                // new one.
                if (ClientPricing.Id > 0)
                {
                    Update(ClientPricing, true);
                }
                else
                {
                    Create(ClientPricing);
                }
                unitOfWork.SaveChanges();
                // For a new row this is the key assigned by the save above.
                return ClientPricing.Id;
            }
        }


        /// <summary>
        /// Get Client Pricing By Client Id
        /// </summary>
        /// <param name="clientId"></param>
        /// <returns></returns>
        public Pricing GetClientPricingByClientId(int clientId)
        {
            // Returns null when the client has no pricing; if there are several, which row comes
            // first is not set by any ordering.
            return Entities.Set<Pricing>()
                             .FirstOrDefault(clientPricing => clientPricing.ClientId.Equals(clientId));
        }
    }
}

/*
 * Declares saving and per-client retrieval of Pricing records, with a settable audit trail
 * repository for the implementation.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IClientPricingRepository : IRepository<Pricing, int>
    {
        IAuditTrailRepository AuditTrailRepository { get; set; }
        int Save(Pricing clientPricing);
        Pricing GetClientPricingByClientId(int ClientId);
    }
}

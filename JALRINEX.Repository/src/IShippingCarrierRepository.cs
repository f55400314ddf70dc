/*
 * Int-keyed ShippingCarrier repository that adds save, a full list and a lookup list. It also has
 * a name check that pairs an id with the carrier name and returns a bool.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IShippingCarrierRepository : IRepository<ShippingCarrier, int>
    {
        void Save(ShippingCarrier shippingCarrier);

        IEnumerable<ShippingCarrier> GetShippingCarrierList();

        bool GetShippingCarrierByName(int id, string carrierName);
        IEnumerable<BaseLookup> GetShippingCarrierListForLookup();
    }
}

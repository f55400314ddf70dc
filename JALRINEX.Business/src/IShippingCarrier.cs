/*
 * Declares shipping carrier maintenance: save one ShippingCarrierModel, list all carriers as
 * models, and list them again as BaseLookup entries.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;
using AutoMapper;
using JALRINEX.Common;
using System.Transactions;

namespace JALRINEX.Business
{
    public interface IShippingCarrier
    {
        ResponseModel Save(ShippingCarrierModel ShippingCarrier);
        IEnumerable<ShippingCarrierModel> GetShippingCarrierList();
        IEnumerable<BaseLookup> GetShippingCarrierListForLookup();

    }
}

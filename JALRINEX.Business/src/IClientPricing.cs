/*
 * Declares client pricing operations: six parameterless lookups for rate, fee, day and collection
 * types, a combined lookup model, reading pricing by client id, and saving a pricing model.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface IClientPricing
    {
        IEnumerable<BaseLookup> GetInterestRateType();

        IEnumerable<BaseLookup> GetMinInterestFeeType();

        IEnumerable<BaseLookup> GetMinCollateralMngmtFeeType();

        IEnumerable<BaseLookup> GetCollectionDaysType();

        IEnumerable<BaseLookup> GetCollectedFundsRateType();

        IEnumerable<BaseLookup> GetInterestCalcDays();

        ResultModel GetClientPricingByClientId(int clientId);

        ResponseModel Save(ClientPricingModel clientPricing);

        PricingLookupModel GetPricingLookupList();
    }
}

/*
 * Declares sub loan setup: save, a full list, and lookups for sub loan, interest rate and minimum
 * interest fee types and for date options. GetById returns the bare SubLoanSetupModel, whereas
 * GetSubloanSetupbyId wraps its result in a ResultModel. The lookups scoped to a client take a
 * client id.
 */
using AutoMapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;
using System.Data.Entity;
using System.Transactions;

namespace JALRINEX.Business
{
    public interface ISubLoanSetup
    {
        ResponseModel Save(SubLoanSetupModel subLoanSetup);
        IEnumerable<SubLoanSetupModel> GetSubLoanSetupList();
        IEnumerable<BaseLookup> GetSubLoanLookupbyClient(int clientId);
        IEnumerable<BaseLookup> GetSubLoanTypeListForLookup();

        IEnumerable<BaseLookup> GetInterestRateTypeLookup();
        IEnumerable<BaseLookup> GetMinimumInterestFeeTypeLookup();
        SubLoanSetupDateLookupModel GetSubLoanSetupDateLookup();
        SubLoanSetupModel GetById(int id);
        ResultModel GetSubloanSetupbyId(int id);
        IEnumerable<BaseLookup> GetParticipantSubLoanNo(int clientId);
        
    }
}

/*
 * Supplies participant loan adjustment lookups: the adjustment types, and the fee types for a
 * given adjustment type. Each list is read from its own repository.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public class ParticipantLoanAdjustmentBusiness : IParticipantLoanAdjustment
    {
        public IAdjustmentTypeRepository Repository { get; set; }

        public IFeeTypeRepository feeTypeRepository { get; set; }


        public ParticipantLoanAdjustmentBusiness(IAdjustmentTypeRepository repository, IFeeTypeRepository FeeTypeRepository)
        {
            Repository = repository;

            feeTypeRepository = FeeTypeRepository;


        }

        public IEnumerable<BaseLookupInt> GetParticipantAdjustmentTypeLookup()
        {
            return Repository.GetParticipantAdjustmentType();
        }
        /// <summary>
        /// AdjustmentTypeId goes straight to the fee-type repository, and its integer-keyed lookups
        /// are returned as they are.
        /// </summary>
        public IEnumerable<BaseLookupInt> GetParticipantFeeTypeLookup(int AdjustmentTypeId)
        {
            return feeTypeRepository.GetParticipantFeeTypeLookup(AdjustmentTypeId);
        }


    }
}

/*
 * Builds dropdown lookups for client loan adjustments: active adjustment types, and the active fee
 * types belonging to one adjustment type, each as id-and-name pairs sorted by name.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class ClientLoanAdjustmentBusiness : IClientLoanAdjustment
    {

        public IAdjustmentTypeRepository Repository { get; set; }
        public IFeeTypeRepository feeTypeRepository { get; set; }
        public ClientLoanAdjustmentBusiness(IAdjustmentTypeRepository repository, IFeeTypeRepository FeeTypeRepository)
        {
            this.Repository = repository;
            this.feeTypeRepository = FeeTypeRepository;
        }

        public IEnumerable<BaseLookup> GetAdjustmentTypeLookup()
        {

            // Inactive adjustment types are skipped, and value holds the id as a string.
            return this.Repository.Get().Where(x => x.IsActive).Select(adjustment => new BaseLookup { value = adjustment.Id.ToString(), text = adjustment.AdjustmentTypeName }).OrderBy(x => x.text);

        }

        public IEnumerable<BaseLookup> GetFeeTypeLookup(int AdjustmentTypeId)
        {
            // Fee types named exactly "Factoring Charge" are left out even when they are active
            // and linked to the given adjustment type.
            return this.feeTypeRepository.Get().Where(x => x.IsActive && x.AdjustmentTypeId == AdjustmentTypeId && x.FeeTypeName != "Factoring Charge").Select(FeeType => new BaseLookup { value = FeeType.Id.ToString(), text = FeeType.FeeTypeName }).OrderBy(x => x.text);

        }
    }
}

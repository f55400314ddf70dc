using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public class ClientCollateralAdjustment : IClientCollateralAdjustment
    {
        public IClientCollateralAdjustmentRepository Repository { get; set; }

        /// <summary>
        /// workFlowrepository is accepted but never stored.
        /// </summary>
        public ClientCollateralAdjustment(IClientCollateralAdjustmentRepository repository, IWorkFlowTransactionRepository workFlowrepository)
        {
            this.Repository = repository;
        }

        public decimal GetBeginningCollateralAdjustment(int ClientId, int SubloanId)
        {
            return Repository.GetBeginningCollateralAdjustment(ClientId, SubloanId);
        }
    }
}

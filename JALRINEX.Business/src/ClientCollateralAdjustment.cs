/*
 * Returns a client sub-loan's beginning collateral adjustment amount by passing the client and
 * sub-loan ids to the injected repository.
 */
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public class ClientCollateralAdjustmentBusiness : IClientCollateralAdjustment
    {
        public IClientCollateralAdjustmentRepository Repository { get; set; }

        public ClientCollateralAdjustmentBusiness(IClientCollateralAdjustmentRepository repository, IWorkFlowTransactionRepository workFlowrepository)
        {
            this.Repository = repository;
        }

        /// <summary>
        /// The ids go to the repository client first, and its decimal result is returned as it is.
        /// </summary>
        public decimal GetBeginningCollateralAdjustment(int ClientId, int SubloanId)
        {
            return Repository.GetBeginningCollateralAdjustment(ClientId, SubloanId);
        }
    }
}

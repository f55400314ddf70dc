/*
 * Business layer for participant funding that follows the same flow as client funding: approval
 * stages and history searches go to the participant funding repository, lookups come from enums,
 * and deleting a fund removes both the funding and the client maintenance records. The constructor
 * wires the transaction, workflow and estimated-fee repositories into the funding repository.
 * First-stage approval emails the affected parties after a successful repository call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using JALRINEX.Repository;
using JALRINEX.Business.Common;

namespace JALRINEX.Business
{
	public class ParticipantFundingBusiness : BaseBusiness, IParticipantFunding
	{
		public IParticipantFundingRepository Repository { get; set; }
		public IClientMaintenanceRepository Maintenance { get; set; }
		public ILoanTypeRepository LoanTypeRepository { get; set; }
		public IClientDetailRepository ClientRepository { get; set; }
		public IParticipantEstimatedFeeRepository ParticipantEstimatedFeeRepository { get; set; }

		public ParticipantFundingBusiness(IParticipantFundingRepository repository, ILoanTypeRepository loanTypeRepository, ITransactionReportRepository transactionRepository
			, IWorkFlowTransactionRepository workFlowRepository, IClientDetailRepository clientRepository, IClientMaintenanceRepository maintenance, IParticipantEstimatedFeeRepository participantEstimatedFeeRepository)
		{
			this.Repository = repository;
			this.LoanTypeRepository = loanTypeRepository;
			this.Repository.TransactionRepository = transactionRepository;
			this.Repository.WorkFlowRepository = workFlowRepository;
			this.Repository.ParticipantEstimatedFeeRepository = participantEstimatedFeeRepository;
			ClientRepository = clientRepository;
			Maintenance = maintenance;
		}

        public ResponseModel Save(ParticipantFundingModel model)
        {
            return null;
        }

        public IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundingforApprovalI()
        {
            return Repository.GetParticipantFundsforApprovalI();
        }

        public IEnumerable<ParticipantFundingApprovalModel> GetParticipantFundsforApprovalII()
        {
            return Repository.GetParticipantFundsforApprovalII();
        }

        public ResponseModel ApproveParticipantFundingI(ApprovalModel model)
        {
            // The email goes out only when the approval returns a non-zero Status, as the
            // client-side version checks first.
            var response = Repository.FundingApprovalI(model);
            if (response.Status == 0)
            {
                return response;
            }
            // Unlike the client funding approval, no application setting or empty-list check
            // governs this send; the email details are fetched for the approved Ids and passed on
            // directly.
            var fundingEmailModels = GetClientEmail(model.Ids);

            EmailServices emailServices = new EmailServices();
            emailServices.SendFundingApprovalEmail(fundingEmailModels);
            return response;
        }

        public ResponseModel FundingApprovalII(IEnumerable<ParticipantFundingApprovalIIModel> model)
        {
            return Repository.FundingApprovalII(model);
        }

        public IEnumerable<BaseLookup> GetPaymentTypeLookup()
        {
            // Lookup text here is the enum member name, not a description, and value is its
            // integer as a string.
            return Enum.GetValues(typeof(GlobalEnums.PaymentType_ParticipantCash)).Cast<GlobalEnums.PaymentType_ParticipantCash>().Select(x => new BaseLookup { text = x.ToString(), value = Convert.ToInt32(x).ToString() });
        }


        public IEnumerable<FundingHistoryListModel> GetParticipantFundingHistory(FundingHistorySearchModel particpantsearch)
		{
			return Repository.GetParticipantFundingHistory(particpantsearch);
		}
		/// <summary>
		/// method to delete the participant fund
		/// </summary>
		/// <param name="rec"></param>
		/// <returns></returns>
		public ResponseModel DeleteParticipantFund(ClientFundDeleteModel rec)
		{
			ResponseModel response = new ResponseModel();
			try
			{
				// Only records with IsActive false are deleted; an active record gets back the
				// default-constructed ResponseModel.
				if (!rec.IsActive)
				{
					int fundingId = Repository.DeleteParticipantFunding(rec);
					int maintenanceId = Maintenance.DeleteClientMaintenance(rec);

					// Both the participant funding delete and the maintenance delete run first;
					// success needs each to return a value above zero.
					if (fundingId > 0 && maintenanceId > 0)
					{
						response = new ResponseModel { Message = "Participant Fund(s) Deleted Successfully ", Status = 1 };
					}
					else
					{
						response = new ResponseModel { Message = "Error deleting selected Participant Fund(s) ", Status = 0 }; ;
					}
				}
				return response;
			}
			catch (Exception)
			{
				// Exceptions from either delete are caught and reported as Status 0.
				return new ResponseModel { Message = "Error deleting selected participant transfers ", Status = 0 };
			}
		}
        private IEnumerable<FundingEmailModel> GetClientEmail(int[] Ids)
        {
            // ToList materialises the repository result once, so the sending code works on a fixed
            // list.
            return Repository.GetEmailDetails(Ids).ToList();
        }

        public IEnumerable<BaseLookup> GetFeeTypeLookup()
		{
			// Uses the same enum and value scheme as the client fee-type lookup, but the text is
			// the member name rather than its description.
			return Enum.GetValues(typeof(GlobalEnums.ClientMaintenanceFeeType)).Cast<GlobalEnums.ClientMaintenanceFeeType>().Select(x => new BaseLookup { text = x.ToString(), value = Convert.ToInt32(x).ToString() });
		}

		
	}
}

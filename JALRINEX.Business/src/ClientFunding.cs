/*
 * Business layer for client funding: it serves fee-type and client lookups, works out the amount
 * still available to draw on a sub-loan, passes approval stages and history searches to the
 * funding repository, and deletes funds. The constructor hands the transaction, workflow,
 * contingent-liability and estimated-fee repositories to the funding repository through its
 * properties. First-stage approval sends funding approval emails after a successful repository
 * call, routed either to the clients or to a configured test address depending on application
 * settings. Deleting a fund removes both the funding records and the matching client maintenance
 * records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using JALRINEX.Repository;
using JALRINEX.Business.Common;

namespace JALRINEX.Business
{
	public class ClientFundingBusiness : BaseBusiness, IClientFunding
	{
		public IClientFundingRepository Repository { get; set; }
		public IClientMaintenanceRepository Maintenance { get; set; }
		public ILoanTypeRepository LoanTypeRepository { get; set; }
		public IClientDetailRepository ClientRepository { get; set; }
		public IClientStatusRepository ClientStatusRepository { get; set; }
		private IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }
		public ClientFundingBusiness(IClientFundingRepository repository, ILoanTypeRepository loanTypeRepository, ITransactionReportRepository transactionRepository
			, IWorkFlowTransactionRepository workFlowRepository, IContingentLiabilityRepository contingentLiabilityRepository, IClientDetailRepository clientRepository
			, IClientMaintenanceRepository maintenance, IClientStatusRepository clientstatusRepo, IClientEstimatedFeeRepository clientEstimatedFeeRepository)
		{
			this.Repository = repository;
			this.LoanTypeRepository = loanTypeRepository;
			this.Repository.TransactionRepository = transactionRepository;
			this.Repository.WorkFlowRepository = workFlowRepository;
			this.Repository.ContingentLiabilityRepository = contingentLiabilityRepository;
			this.Repository.ClientEstimatedFeeRepository = clientEstimatedFeeRepository;
			ClientRepository = clientRepository;
			Maintenance = maintenance;
			ClientStatusRepository = clientstatusRepo;
		}

		public ResponseModel Save(ClientFundingModel model)
		{
			return null;
		}
		public ResultModel GetFeeTypeLookup(int clientId)
		{
			// Each ClientMaintenanceFeeType member becomes a lookup whose text is its description
			// and whose value is its integer as a string, so a member with value 3 gives value
			// "3"; the list is stored under the key FeeTypeList.
			return new ResultModel { Lookups = { { "FeeTypeList", Enum.GetValues(typeof(GlobalEnums.ClientMaintenanceFeeType)).Cast<GlobalEnums.ClientMaintenanceFeeType>().Select(x => new BaseLookup { text = x.GetDescription(), value = Convert.ToInt32(x).ToString() }) } } };
		}

		/// <summary>
		/// This method is used to get available amoung from selected sub Loan.
		/// </summary>
		/// <param name="clientId">Client Id</param>
		/// <param name="subloanSetupId">sub loan id</param>
		/// <returns>Available amount</returns>
		public decimal GetAvailableAmount(int clientId, int subloanSetupId)
		{
			// The sub-loan setup repository is created here rather than injected, and the record
			// it returns decides which status source is read.
			var subloanSetupRepository = new SubLoanSetupRepository();
			var subloanDetail = subloanSetupRepository.GetById(subloanSetupId);

			if (subloanDetail.IsMasterLoan && subloanDetail.SubLoanType != (int)GlobalEnums.ClientSummaryTypes.CADV)
			{
				// Check Available amout for AR client status only when widraw is for master loan.
				return ClientStatusRepository.GetARClientStatus(clientId).NetAvailable;
			}
			else
			{
				// Non-master or CADV sub-loans read the status rows for the sub-loan's type and
				// take the first one with the same SubLoanNo; when no row matches, the available
				// amount is 0.
				var clientStatusInventoryModel = ClientStatusRepository.GetClientStatusbyType(clientId, subloanDetail.SubLoanType).Where(x => x.SubLoanNo == subloanDetail.SubLoanNo).FirstOrDefault();
				if (clientStatusInventoryModel == null)
				{
					return 0;
				}
				return clientStatusInventoryModel.NetAvailable;
			}
		}

		public string GetSubLoanTypeName(int typeId)
		{
			return LoanTypeRepository.GetSubLoanTypeName(typeId);
		}

		public IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalI()
		{
			return Repository.GetFundsforApprovalI();
		}

		public IEnumerable<ClientFundingApprovalModel> GetFundingforApprovalII()
		{
			return Repository.GetFundsforApprovalII();
		}
		public ResponseModel ApproveFundingI(ApprovalModel model)
		{
			// Emails are built and sent only when the repository reports a non-zero Status;
			// otherwise the response is returned untouched.
			var response = Repository.FundingApprovalI(model);

			if (response.Status != 0)
			{
				var fundingEmailModels = GetClientEmail(model.Ids.ToArray<int>());
				// The setting must be exactly the lowercase string "true"; any other value, or a
				// missing key, takes the test-address branch.
				if (System.Configuration.ConfigurationManager.AppSettings["SendFundingApprovalMailToClient"] == "true")
				{
					if (fundingEmailModels != null && fundingEmailModels.Count() > 0)
					{
						EmailServices emailServices = new EmailServices();
						emailServices.SendFundingApprovalEmail(fundingEmailModels);
					}
				}
				else
				{
					// When no test address is configured, no email is sent at all; otherwise every
					// recipient's Email is replaced by that one address before sending.
					var sendMailToithTestMailaddress = System.Configuration.ConfigurationManager.AppSettings["FundingApprovalTestEmail"];
					if (sendMailToithTestMailaddress != null && fundingEmailModels != null && fundingEmailModels.Count() > 0)
					{
						foreach (var item in fundingEmailModels)
						{
							item.Email = sendMailToithTestMailaddress;
						}
						EmailServices emailServices = new EmailServices();
						emailServices.SendFundingApprovalEmail(fundingEmailModels);
					}
				}
			}

			return response;
		}

		public ResponseModel FundingApprovalII(IEnumerable<ClientFundingApprovalIIModel> model)
		{
			return Repository.FundingApprovalII(model);
		}
		private IEnumerable<FundingEmailModel> GetClientEmail(int[] Ids)
		{
			return Repository.GetEmailDetails(Ids);
		}
		/// <summary>
		/// This method is used to get client fund details
		/// </summary>
		/// <param name="fundingsearch">Funding history search criteria</param>
		/// <returns>Returns client fund</returns>
		public IEnumerable<FundingHistoryListModel> GetClientFundingHistory(FundingHistorySearchModel fundingsearch)
		{
			return Repository.GetFundingHistory(fundingsearch);
		}

		public FundingHistoryLookupModel GetFundingHistoryLookup()
		{
			// Client lookups include only active clients whose workflow rule is ClientApproved,
			// sorted by company name; fee types use the enum descriptions as their text.
			var model = new FundingHistoryLookupModel
			{
				FeeTypeList = Enum.GetValues(typeof(GlobalEnums.ClientMaintenanceFeeType)).Cast<GlobalEnums.ClientMaintenanceFeeType>().Select(x => new BaseLookup { text = x.GetDescription(), value = Convert.ToInt32(x).ToString() }),
				ClientList = ClientRepository.Get().Where(x => x.IsActive && x.WorkFlowRuleId == Convert.ToInt32(GlobalEnums.WorkFlowRule.ClientApproved)).Select(client => new BaseLookup { value = client.Id.ToString(), text = client.CompanyName }).OrderBy(x => x.text)
			};
			return model;
		}

		/// <summary>
		/// method to delete the client fund
		/// </summary>
		/// <param name="rec"></param>
		/// <returns></returns>
		public ResponseModel DeleteClientFund(ClientFundDeleteModel rec)
		{
			ResponseModel response = new ResponseModel();
			try
			{
				// Deletion runs only for records with IsActive false; for an active record nothing
				// is deleted and the default-constructed ResponseModel is returned.
				if (!rec.IsActive)
				{
					int fundingId = Repository.DeleteClientFunding(rec);
					int maintenanceId = Maintenance.DeleteClientMaintenance(rec);

					// Both deletes have already run, so a zero from either one reports Status 0
					// even if the other one removed rows.
					if (fundingId > 0 && maintenanceId > 0)
					{
						response = new ResponseModel { Message = "Client Fund(s) Deleted Successfully ", Status = 1 };
					}
					else
					{
						response = new ResponseModel { Message = "Error deleting selected client Fund(s) ", Status = 0 }; ;
					}
				}
				return response;
			}
			catch (Exception)
			{
				// Any exception from either delete is turned into a Status 0 response rather than
				// thrown.
				return new ResponseModel { Message = "Error deleting selected participant transfers ", Status = 0 };
			}
		}
	}
}

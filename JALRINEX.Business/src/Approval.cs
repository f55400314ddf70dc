/*
 * Routes approval actions for loans, charge-backs, client transfers, participant transfers and
 * term changes to the matching repositories. Most methods pass straight through. Each AppOrDel
 * method approves when IsActive and IsApproved are both true, deletes when both are false, and
 * otherwise returns an empty ResponseModel. Charge-back approval groups the selected rows per
 * charge-back, approves them, then removes the invoices that were left unselected. Transfer
 * approval writes a pair of opposite-signed ledger rows for each transfer the repository reports
 * as approved.
 */
using JALRINEX.Repository;
using JALRINEX.Models;
using JALRINEX.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data;
using System.Data.SqlClient;
using AutoMapper;

namespace JALRINEX.Business
{
    public class Approval : IApproval
    {
        
        /// <summary>
        /// Every repository is set by the constructor. The setters are public, but replacing one
        /// later does not change the references the constructor already handed to the approval and
        /// sub-loan repositories.
        /// </summary>
        public IApprovalRepository Repository { get; set; }
        public IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        public ISubLoanSetupRepository SubLoanSetupRepository { get; set; }
        public IClientTransferRepository ClientTransferRepository { get; set; }
        public ITransactionReportRepository TransactionReportRepository { get; set; }
        public IChargeBackApprovalRepository ChargeBackApprovalRepository { get; set; }
        public IParticipantTransferRepository ParticipantTransferRepository { get; set; }
        public IInvoiceRepository InvoiceRepository { get; set; }
        public IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }
        public ITermsChangeRepository TermsChangeRepository { get; set; }
        public IAuditDetailRepository AuditDetailRepository { get; set; }
        public IAuditTrailRepository AuditTrailRepository { get; set; }

        /// <summary>
        /// The approval repository and the sub-loan repository are dereferenced here, so a null for
        /// either throws; the other repositories are stored as given.
        /// </summary>
        public Approval(IApprovalRepository repository, ISubLoanSetupRepository subLoanSetupRepository, IWorkFlowTransactionRepository workFlowrepository, IClientTransferRepository clientTransferRepository, ITransactionReportRepository transactionReportRepository, IChargeBackApprovalRepository chargeBackApprovalRepository, IParticipantTransferRepository participantTransferRepository, IInvoiceRepository invoiceRepository, IClientEstimatedFeeRepository clientEstimatedFeeRepository, ITermsChangeRepository termsChangeRepository, IAuditDetailRepository auditDetailRepository, IAuditTrailRepository auditTrailRepository)
        {
            Repository = repository;
            // The chained assignment stores one workflow repository instance here and on the
            // approval repository, so both write through the same object.
            Repository.WorkFlowRepository = WorkFlowRepository = workFlowrepository;
            // The approval repository gets this same sub-loan repository instance, which the
            // transfer approvals below also use for type lookups.
            SubLoanSetupRepository = Repository.SubLoanSetupRepository = subLoanSetupRepository;
            // The sub-loan approval writes its workflow rows through the sub-loan repository.
            subLoanSetupRepository.WorkFlowRepository = workFlowrepository;
            ClientTransferRepository = clientTransferRepository;
            TransactionReportRepository = transactionReportRepository;
            ChargeBackApprovalRepository = chargeBackApprovalRepository;
            ParticipantTransferRepository = participantTransferRepository;
            InvoiceRepository = invoiceRepository;
            ClientEstimatedFeeRepository = clientEstimatedFeeRepository;
            TermsChangeRepository = termsChangeRepository;
            AuditTrailRepository = auditTrailRepository;
            AuditDetailRepository = auditDetailRepository;
        }

        public ResponseModel Save(ApprovalModel model)
        {
            return Repository.Save(model);
        }

        /// <summary>
        /// Final approval goes through ApproveFinal rather than Save, and its response is returned
        /// unchanged.
        /// </summary>
        public ResponseModel SaveFinal(ApprovalModel model)
        {
            return Repository.ApproveFinal(model);
        }

        public IEnumerable<ApprovalPhaseIModel> GetApprovalPhaseIList()
        {
            return Repository.GetPhaseIClientList();
        }

        public IEnumerable<ApprovalPhaseIIModel> GetApprovalPhaseIIList()
        {
            return Repository.GetPhaseIIClientList();
        }

        public IEnumerable<FinalApprovalModel> GetFinalApprovalList()
        {
            return Repository.GetFinalApprovalClientList();
        }

        /// <summary>
        /// A null chargeBackType is passed on as is, as in the overall list below.
        /// </summary>
        public IEnumerable<ChargeBackApprovalListModel> GetChargeBackApprovalSubList(int workFlowRuleId, int? chargeBackType = null)
        {
            return Repository.GetChargeBackApprovalSubList(workFlowRuleId,chargeBackType);
        }

        public IEnumerable<ChargeBackApprovalOverallListModel> GetChargeBackApprovalOverallList(int workFlowRuleId, int? chargeBackType = null)
        {
            return Repository.GetChargeBackApprovalOverallList(workFlowRuleId,chargeBackType);
        }

        /// <summary>
        /// If the two flags disagree, neither branch runs and the caller gets a fresh ResponseModel
        /// with its default values.
        /// </summary>
        public ResponseModel AppOrDelClientChargeBacks(ChargeBackApproveDeleteModel rec)
        {
            ResponseModel obj = new ResponseModel();
            if (rec.IsActive && rec.IsApproved)
            {
                // Sorting by Id and then by InvoiceId keeps each charge-back's invoices together
                // and in invoice order.
                var obj1 = rec.selectedChargeBacks.OrderBy(x => x.Id).ThenBy(x => x.InvoiceId).ToList();
                // Distinct keeps the first-seen order of the sorted ids. For example, the rows
                // (7,30), (5,12) and (7,11) sort to (5,12), (7,11), (7,30), which gives the ids
                // [5,7].
                var selectedChargeBackIDs = obj1.Select(x => x.Id).Distinct().ToList();
                List<ChargeBackApproveModel> rec2 = new List<ChargeBackApproveModel>();
                for (int iloop = 0; iloop < selectedChargeBackIDs.Count; iloop++)
                {
                    ChargeBackApproveModel recChargeBackItem = new ChargeBackApproveModel();
                    var chargebackId = selectedChargeBackIDs[iloop];
                    recChargeBackItem.ChargeBackId = chargebackId;
                    // The workflow rule is taken from the first sorted row of this charge-back;
                    // any other rule ids on later rows are ignored. Continuing the example,
                    // charge-back 7 takes the rule from its row with invoice 11.
                    recChargeBackItem.CurrentWorkFlowRuleId = obj1.Where(s => s.Id == chargebackId).Select(s => s.CurrentWorkFlowRuleId).FirstOrDefault();
                    // All invoice ids of the charge-back are collected in sorted order, so
                    // charge-back 7 in the example gets [11,30].
                    recChargeBackItem.selectedChargeBackInvoices = obj1.Where(s => s.Id == chargebackId).Select(s => s.InvoiceId).ToList();
                    // The request's single user id is copied to every grouped item, and the later
                    // cleanup reads it back from the first item.
                    recChargeBackItem.UserId = rec.UserId;
                    rec2.Add(recChargeBackItem);
                }
                obj = ApproveClientChargeBacks(rec2);
            }
            if (!rec.IsActive && !rec.IsApproved)
                obj = DeleteClientChargeBacks(rec);
            return obj;
        }

        /// <summary>
        /// The invoice repository is called with the list before the approval, and the cleanup runs
        /// only if the approval reports Status 1.
        /// </summary>
        public ResponseModel ApproveClientChargeBacks(List<ChargeBackApproveModel> rec)
        {
            ResponseModel obj = new ResponseModel();

            InvoiceRepository.IncludeSumForChargeBackInvoices(rec);
            obj = ChargeBackApprovalRepository.ApproveClientChargeBacks(rec);
            if (obj.Status == 1)
            {
                List<ChargeBackApprovalSelectedListModel> chargeBackApprovalSelectedListModels = new List<ChargeBackApprovalSelectedListModel>();
                for (int iloop = 0; iloop < rec.Count; iloop++)
                {
                    // The full invoice list is fetched per charge-back after approval, so the
                    // difference below is taken against what the repository holds now.
                    List<int> allChargeBackInvoiceIDs = InvoiceRepository.getAllInvoicesIDListforChargeBack(rec[iloop].ChargeBackId);
                    List<int> selectedChargeBackInvoiceIDs = rec[iloop].selectedChargeBackInvoices;
                    // Except returns the stored invoices that were not selected, without
                    // duplicates. For example, stored [11,12,30] minus selected [11,30] gives
                    // [12].
                    var unSelectedChargeBackInvoices = allChargeBackInvoiceIDs.Except(selectedChargeBackInvoiceIDs).ToList();
                    for (int jloop = 0; jloop < unSelectedChargeBackInvoices.Count; jloop++)
                    {
                        ChargeBackApprovalSelectedListModel recChargeBackApprovalSelected = new ChargeBackApprovalSelectedListModel();
                        recChargeBackApprovalSelected.Id = rec[iloop].ChargeBackId;
                        recChargeBackApprovalSelected.InvoiceId = unSelectedChargeBackInvoices[jloop];
                        chargeBackApprovalSelectedListModels.Add(recChargeBackApprovalSelected);
                    }
                }

                // When every stored invoice was selected, nothing is deleted and the approval
                // response stands. An empty input list also ends here, so rec[0] is read only when
                // the list has items.
                if (chargeBackApprovalSelectedListModels.Count > 0)
                {
                    int userId = rec[0].UserId;
                    // Only a negative result counts as failure; it replaces the approval response
                    // with Status 0, while a zero result keeps it.
                    if (InvoiceRepository.DeleteNonSelectedClientChargeBackInvoices(chargeBackApprovalSelectedListModels, userId) < 0)
                        obj = new ResponseModel() { Id = 0, Message = "Error Deleting Non SelectedInvoices for a ChargeBack", Status = 0 };
                }
            }
            
            return obj;
        }


        /// <summary>
        /// A positive count from the repository means success; zero or a negative count yields
        /// Status 0.
        /// </summary>
        public ResponseModel DeleteClientChargeBacks(ChargeBackApproveDeleteModel rec)
        {
            ResponseModel obj = new ResponseModel();
            if (InvoiceRepository.DeleteClientChargeBackInvoices(rec) > 0)
                obj = new ResponseModel() { Message = "Client chargeBacks invoices deleted successfully ", Status = 1 };
            else
                obj = new ResponseModel() { Message = "Error deleting selected client chargeBacks invoices ", Status = 0 };
            return obj;
        }

        //Client Transfers
        public IEnumerable<ClientTransferListModel> GetClientTransferList()
        {
            return Repository.GetClientTransferList();
        }

        /// <summary>
        /// Same flag rule as for charge-backs: mixed flags return an empty ResponseModel.
        /// </summary>
        public ResponseModel AppOrDelClientTransfer(OtherApprovalUpdateModel rec)
        {
            ResponseModel obj = new ResponseModel();
            if (rec.IsActive && rec.IsApproved)
                obj = ApproveClientTransfers(rec);
            if (!rec.IsActive && !rec.IsApproved)
                obj = DeleteClientTransfers(rec);
            return obj;
        }

        
        public ResponseModel ApproveClientTransfers(OtherApprovalUpdateModel rec)
        {
            // Multiplying by this value gives the receiving side a negative amount.
            int from = -1;
            ResponseModel obj = new ResponseModel();
            obj = ClientTransferRepository.ApproveClientTransfers(rec);
            
            var approvedIds = new List<int>();
            if (obj.ResponseObject != null )
            {
                // ResponseObject is expected to hold the approved transfer ids; an object of
                // another type makes this cast throw.
                approvedIds.AddRange((IEnumerable<int>)obj.ResponseObject);
            }
            
            if (approvedIds.Count > 0)
            {
                List<Transaction> newTrans = new List<Transaction>();
                // The loop skips each selected transfer whose Id is not in the ids the
                // repository returned; a null Id is tested as 0.
                for(int i = 0; i < rec.selctedClientTransfers.Count; i++)
                {
                    if (!approvedIds.Contains(rec.selctedClientTransfers[i].Id ?? default(int)))
                        continue;
                    // Value throws if the transfer has no from or to sub-loan setup id. Each
                    // approved transfer costs two type lookups.
                    var fromType = SubLoanSetupRepository.GetSubLoanSetupTypeId(rec.selctedClientTransfers[i].FromSubLoanSetupId.Value);
                    var toType = SubLoanSetupRepository.GetSubLoanSetupTypeId(rec.selctedClientTransfers[i].ToSubLoanSetupId.Value);

                    // The receiving client's row stores the amount negated. For example, a
                    // transfer of 500 from client A to client B gives B a row with ClientAdvances
                    // -500.
                    var transTo = new Transaction() { DateApproved = DateTime.Now, TypeId = (int)GlobalEnums.TransactionType.ClientTransfer, SubLoanSetupId = rec.selctedClientTransfers[i].ToSubLoanSetupId, SubLoanTypeId = toType, TypeValue = rec.selctedClientTransfers[i].Id, ClientId = rec.selctedClientTransfers[i].ToClientId, ClientAdvances = rec.selctedClientTransfers[i].TransferAmount * from, Notes = rec.selctedClientTransfers[i].Notes, SubType = toType, IsActive = true, CreatedBy = rec.UserId, CreatedOn = DateTime.Now };
                    newTrans.Add(transTo);

                    // The sending client's row keeps the positive amount; in the example, A gets
                    // +500. Both rows share TypeValue, the transfer id, which links the pair.
                    var transFrom = new Transaction() { DateApproved = DateTime.Now, TypeId = (int)GlobalEnums.TransactionType.ClientTransfer, SubLoanSetupId = rec.selctedClientTransfers[i].FromSubLoanSetupId, SubLoanTypeId = fromType, TypeValue = rec.selctedClientTransfers[i].Id, ClientId = rec.selctedClientTransfers[i].FromClientId, ClientAdvances = rec.selctedClientTransfers[i].TransferAmount, SubType = fromType, Notes = rec.selctedClientTransfers[i].Notes, IsActive = true, CreatedBy = rec.UserId, CreatedOn = DateTime.Now };
                    newTrans.Add(transFrom);
                }
                
                // Entries are saved only for the ids the repository approved, also when it refused
                // others (Status 0), so a failed approval writes no ledger rows; the approval
                // itself is not undone if this save fails.
                TransactionReportRepository.Save(newTrans);
            }
            return obj;
        }

        
        /// <summary>
        /// A positive count from the repository means success; anything else yields Status 0.
        /// </summary>
        public ResponseModel DeleteClientTransfers(OtherApprovalUpdateModel rec)
        {
            ResponseModel obj = new ResponseModel();
            if (ClientTransferRepository.DeleteClientTransfers(rec) > 0)
                obj = new ResponseModel() { Message = "Client Transfers Deleted Successfully ", Status = 1 };
            else
                obj = new ResponseModel() { Message = "Error deleting selected client transfers ", Status = 0 };
            return obj;
        }

        /// <summary>
        /// Second-phase approval is passed straight to SaveApproveII.
        /// </summary>
        public ResponseModel SaveApprovalII(ApprovalModel model)
        {
            return Repository.SaveApproveII(model);
        }

        public ResponseModel DeleteFinalApproval(ApprovalModel model)
        {
            return Repository.DeleteFinalApproval(model);
        }



        #region Partcipant Transfers
        //Participant Transfers

        public IEnumerable<ParticipantApprovalModel> GetParticipantApprovalList()
        {
            return Repository.GetParticipantApprovalList();
        }

        /// <summary>
        /// Same flag rule as for client transfers.
        /// </summary>
        public ResponseModel AppOrDelParticipantTransfer(OtherApprovalUpdateModel rec)
        {
            ResponseModel obj = new ResponseModel();
            if (rec.IsActive && rec.IsApproved)
                obj = ApproveParticipantTransfers(rec);
            if (!rec.IsActive && !rec.IsApproved)
                obj = DeleteParticipantTransfers(rec);
            return obj;
        }

        /// <summary>
        /// The ids returned in ResponseObject decide which selected transfers get ledger rows, as
        /// in ApproveClientTransfers.
        /// </summary>
        public ResponseModel ApproveParticipantTransfers(OtherApprovalUpdateModel rec)
        {
            int from = -1;
            ResponseModel obj = new ResponseModel();
            obj = ParticipantTransferRepository.ApproveParticipantTransfers(rec);

            var approvedIds = new List<int>();
            if (obj.ResponseObject != null)
            {
                approvedIds.AddRange((IEnumerable<int>)obj.ResponseObject);
            }

            if (approvedIds.Count > 0)
            {
                List<Transaction> newTrans = new List<Transaction>();
                // Same as for client transfers: a selected Id missing from the approved ids is
                // skipped.
                for (int i = 0; i < rec.selectedParticipantTransfers.Count; i++)
                {
                    if (!approvedIds.Contains(rec.selectedParticipantTransfers[i].Id ?? default(int)))
                        continue;
                    var fromType = SubLoanSetupRepository.GetSubLoanSetupTypeId(rec.selectedParticipantTransfers[i].FromSubLoanSetupId.Value);
                    var toType = SubLoanSetupRepository.GetSubLoanSetupTypeId(rec.selectedParticipantTransfers[i].ToSubLoanSetupId.Value);

                    // Here the row named transTo holds the from side: the from client and from
                    // sub-loan setup, with the positive amount. SubType takes the from sub-loan
                    // setup id itself, while SubLoanTypeId takes the looked-up type. For example,
                    // a transfer of 200 from setup 3 to setup 9 gives setup 3 a row with +200.
                    var transTo = new Transaction() { DateApproved = DateTime.Now, TypeId = (int)GlobalEnums.TransactionType.ParticipantTransfer, SubLoanSetupId = rec.selectedParticipantTransfers[i].FromSubLoanSetupId, SubLoanTypeId = fromType, TypeValue = rec.selectedParticipantTransfers[i].Id, ClientId = rec.selectedParticipantTransfers[i].FromClientId, ClientAdvances = rec.selectedParticipantTransfers[i].TransferAmount, SubType = rec.selectedParticipantTransfers[i].FromSubLoanSetupId, Notes = rec.selectedParticipantTransfers[i].Notes, IsActive= true, ParticipantId = rec.selectedParticipantTransfers[i].participantId, CreatedBy = rec.UserId, CreatedOn = DateTime.Now };
                    newTrans.Add(transTo);

                    // This row holds the to side with the amount negated, so setup 9 in the
                    // example gets -200. Both rows carry the participant id and the transfer id as
                    // TypeValue.
                    var transFrom = new Transaction() { DateApproved = DateTime.Now, TypeId = (int)GlobalEnums.TransactionType.ParticipantTransfer, SubLoanSetupId = rec.selectedParticipantTransfers[i].ToSubLoanSetupId, SubLoanTypeId = toType, TypeValue = rec.selectedParticipantTransfers[i].Id, ClientId = rec.selectedParticipantTransfers[i].ToClientId, ClientAdvances = rec.selectedParticipantTransfers[i].TransferAmount * from, Notes = rec.selectedParticipantTransfers[i].Notes, SubType = rec.selectedParticipantTransfers[i].ToSubLoanSetupId, IsActive = true, ParticipantId = rec.selectedParticipantTransfers[i].participantId, CreatedBy = rec.UserId, CreatedOn = DateTime.Now };
                    newTrans.Add(transFrom);
                }

                // The rows are saved only when at least one selected id was approved; the returned
                // response is the repository's, whatever this save does.
                TransactionReportRepository.Save(newTrans);
            }
            return obj;
        }

        /// <summary>
        /// A positive count from the repository means success; anything else yields Status 0.
        /// </summary>
        public ResponseModel DeleteParticipantTransfers(OtherApprovalUpdateModel rec)
        {
            ResponseModel obj = new ResponseModel();
            if (ParticipantTransferRepository.DeleteParticipantTransfers(rec) > 0)
                obj = new ResponseModel() { Message = "Participant Transfers Deleted Successfully ", Status = 1 };
            else
                obj = new ResponseModel() { Message = "Error deleting selected participant transfers ", Status = 0 };
            return obj;
        }
        #endregion


        #region Term Changes
        public IEnumerable<TermChangeApprovalListModel> GetTermChangeApprovalList()
        {
            return TermsChangeRepository.GetTermChangeApprovalList();
        }
        /// <summary>
        /// Mixed flags return an empty ResponseModel, as in the other AppOrDel methods.
        /// </summary>
        public ResponseModel AppOrDelTermsChange(TermsChangeUpdateModel termchange)
        {
            ResponseModel obj = new ResponseModel();
            if (termchange.IsActive && termchange.IsApproved)
                obj = ApproveTermChanges(termchange);
            if (!termchange.IsActive && !termchange.IsApproved)
                obj = DeleteTermChanges(termchange);
            return obj;
        }
        public ResponseModel ApproveTermChanges(TermsChangeUpdateModel termchange)
        {
            ResponseModel obj = new ResponseModel(); ;
            // The repository's count decides the outcome: above zero gives Status 1, and zero or
            // below gives Status 0.
            if (TermsChangeRepository.ApproveTermChanges(termchange) > 0)
                obj = new ResponseModel() { Message = "Term Change invoices Approved successfully ", Status = 1 }; 
            else
                obj = new ResponseModel() { Message = "Error Approving selected Term Change invoices ", Status = 0 }; 
            return obj;
        }
        public ResponseModel DeleteTermChanges(TermsChangeUpdateModel termchange)
        {
            ResponseModel obj = new ResponseModel();
            // The same count rule applies to deletion.
            if (TermsChangeRepository.DeleteTermChange(termchange) > 0)
                obj = new ResponseModel() { Message = "Term Change invoices deleted successfully ", Status = 1 }; 
            else
                obj = new ResponseModel() { Message = "Error deleting selected Term Change invoices ", Status = 0 }; 
            return obj;
        }

        #endregion
    }
}

/*
 * Approves and deletes client charge backs, and posts the related ledger and invoice updates. Each
 * public method runs inside a serializable TransactionScopeUnitOfWork with a UnitOfWork on this
 * repository's context, and commits both after its loop. Approval moves each active charge back to
 * the requested workflow rule and logs a workflow transaction. It only does this when the
 * approving user is neither the charge back's creator nor its last modifier. At the final phase it
 * also posts a negative collateral transaction, refreshes estimated fees and flags the selected
 * invoices. Deletion flags the charge backs inactive and passes invoice cleanup to the invoice
 * repository.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data.Entity;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public class ChargeBackApprovalRepository : EntityFrameworkRepository<ClientChargeBack, int>, IChargeBackApprovalRepository
    {
        public DbContext Entities { get; set; }
        public IInvoiceRepository InvoiceRepository { get; set; }
        public IWorkFlowTransactionRepository WorkFlowTransactionRepository { get; set; }
        public ITransactionReportRepository TransactionRepository { get; set; }
        public IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }

        /// <summary>
        /// The charge-back workflow id and its final-phase rule id, read from the enums when the
        /// instance is built. Approvals compare against the final-phase id to decide whether to
        /// post money and flag invoices.
        /// </summary>
        int ClientChargeBackWorkflowId = (int)GlobalEnums.WorkFlow.Client_ChargeBack;
        int ClientChargeBackFinalPhase = (int)GlobalEnums.WorkFlowRule.ClientChargeBackFinalPhase;

        /// <summary>
        /// Creates its own context; the four injected repositories handle invoices, workflow
        /// history, transactions and estimated fees.
        /// </summary>
        public ChargeBackApprovalRepository(IInvoiceRepository invoiceRepository, IWorkFlowTransactionRepository workFlowTransactionRepository, ITransactionReportRepository transactionRepository, IClientEstimatedFeeRepository clientEstimatedFeeRepository)
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
            this.InvoiceRepository = invoiceRepository;
            this.WorkFlowTransactionRepository = workFlowTransactionRepository;
            TransactionRepository = transactionRepository;
            ClientEstimatedFeeRepository = clientEstimatedFeeRepository;
        }

        /// <summary>
        /// Returns a ResponseModel whose Message is HTML built from the approved and refused items.
        /// Its ResponseObject holds the ids of the approved charge backs.
        /// </summary>
        public ResponseModel ApproveClientChargeBacks(List<ChargeBackApproveModel> chargeBackApproval)
        {

            StringBuilder SBFailure = new StringBuilder();
            StringBuilder SBSuccess = new StringBuilder();

            List<int> chargeID = new List<int>();
            int recordCount = 0;
            int recordSuccessCount = 0;

            // The context is committed first and the scope last, both after all items are handled.
            using (var unitOfWork = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
            using (var unitOfWork1 = new UnitOfWork(Entities, true))
            {
                for (int count = 0; count < chargeBackApproval.Count(); count++)
                {
                    int chrgbackid = chargeBackApproval[count].ChargeBackId;
                    // An id that is missing or inactive is skipped. It counts as neither approved
                    // nor refused and adds nothing to the message.
                    var chargebacks = Entities.Set<ClientChargeBack>().Where(ChargeBack => ChargeBack.IsActive == true && ChargeBack.Id == chrgbackid).FirstOrDefault();

                    if (chargebacks != null)
                    {
                        var customername = Entities.Set<CustomerDetail>().Where(s => s.Id == chargebacks.CustomerId && s.IsActive == true).Select(s => s.CustomerName).FirstOrDefault();
                        // Approval needs a non-zero user who differs from both CreatedBy and
                        // ModifiedBy. For example, user 7 cannot approve a charge back that user 7
                        // created or last changed; that item goes to the refused list instead.
                        if (chargeBackApproval[count].UserId != 0 && 
                            (chargebacks.CreatedBy != chargeBackApproval[count].UserId && chargebacks.ModifiedBy != chargeBackApproval[count].UserId))
                        {
                            chargebacks.WorkFlowRuleId = chargeBackApproval[count].WorkFlowRuleId;
                            // The approver overwrites CreatedBy and CreatedOn, so at the next
                            // workflow step the check above blocks this same user.
                            chargebacks.CreatedBy = chargeBackApproval[count].UserId;
                            chargebacks.CreatedOn = DateTimeOffset.Now;
                            Update(chargebacks, true);
                            chargeID.Add(chrgbackid);

                            // A null requested rule is logged as 0 in the workflow history.
                            WorkFlowTransactionRepository.Save(new WorkFlowTransaction
                            {
                                WorkFlowRuleId = chargeBackApproval[count].WorkFlowRuleId ?? 0,
                                WorkFlowId = ClientChargeBackWorkflowId,
                                WorkFlowForId = chargeBackApproval[count].ChargeBackId,
                                WorkFlowDate = DateTimeOffset.Now,
                                CreatedBy = chargeBackApproval[count].UserId,
                                CreatedOn = DateTimeOffset.Now,
                            }, true);


                            // Money is posted only when the requested rule is the final phase;
                            // earlier phases just change the rule and log it.
                            if (chargeBackApproval[count].WorkFlowRuleId == ClientChargeBackFinalPhase)
                            {
                                var clientMaintenance = Entities.Set<ClientMaintenance>()
                                        .Where(x => x.IsActive == true && x.Id == chargebacks.MaintenanceId)
                                        .Select(maintain => new { subLoanId = maintain.SubLoanSetupId, clientId = maintain.ClientId }).FirstOrDefault();
                                // Dilutive and non-dilutive types map to their transaction types;
                                // any other or null type gives 0.
                                int transactionChargeBack = setTransactionChargebackType(chargebacks?.ChargeBackTypeId??0);
                                Transaction transaction = new Transaction();
                                transaction.TypeId = transactionChargeBack; //ChargeBacks
                                transaction.TypeValue = chargeBackApproval[count].ChargeBackId;
                                // ClientId falls back to 0 when the maintenance row is missing or
                                // inactive.
                                transaction.ClientId = clientMaintenance?.clientId??0;

                                int subLoanSetupId = 0;
                                int subLoanSetupTypeId = 0;
                                // Sub-loan id and type stay 0 unless an active maintenance row
                                // with a sub-loan setup is found.
                                if (chargebacks != null && chargebacks.MaintenanceId != 0 && clientMaintenance != null)
                                {
                                    subLoanSetupId = clientMaintenance.subLoanId;
                                }
                                if (subLoanSetupId != 0)
                                {
                                    subLoanSetupTypeId = Entities.Set<SubLoanSetup>().Where(x => x.IsActive == true && x.Id == subLoanSetupId).Select(x => x.SubLoanType).FirstOrDefault();
                                }
                                transaction.SubType = (int)JALRINEXNetEnum.TransactionSub.Billing;
                                transaction.SubLoanSetupId = subLoanSetupId;
                                transaction.SubLoanTypeId = subLoanSetupTypeId;
                                // The amount is the negated invoice sum, so an InvoiceSum of 1500
                                // is posted as -1500.
                                transaction.CollateralAmount = -(chargeBackApproval[count].InvoiceSum);
                                transaction.Notes = chargebacks?.Notes;
                                transaction.IsActive = true;
                                transaction.IsArchive = false;
                                transaction.CreatedBy = chargeBackApproval[count].UserId;
                                transaction.CreatedOn = DateTimeOffset.Now;
                                transaction.DateApproved = DateTimeOffset.Now;

                                TransactionRepository.Save(transaction, true);
                                // The estimated fee refresh runs after each final-phase
                                // transaction is saved.
                                ClientEstimatedFeeRepository.UpdateClientEstimatedFee();

                            }
                            if (chargeBackApproval[count].WorkFlowRuleId == ClientChargeBackFinalPhase)
                            {
                                // Each selected invoice id is checked separately at the final
                                // phase.
                                for (int invoicecount = 0; invoicecount < chargeBackApproval[count].selectedChargeBackInvoices.Count; invoicecount++)
                                {
                                    var chargeBackId = chargeBackApproval[count].ChargeBackId;
                                    var invoicesId = chargeBackApproval[count].selectedChargeBackInvoices[invoicecount];

                                    // An invoice is updated only if it is active and belongs to
                                    // this charge back; other ids are skipped silently.
                                    var clientChargeBack = Entities.Set<Invoice>().Where(inv => inv.IsActive == true && inv.Id == invoicesId && inv.ChargeBackId == chargeBackId).FirstOrDefault();
                                    if (clientChargeBack != null)
                                    {
                                        clientChargeBack.IsChargeBack = true;
                                        clientChargeBack.ChargeBackDate = DateTimeOffset.Now;
                                        clientChargeBack.ModifiedBy = chargeBackApproval[count].UserId;
                                        clientChargeBack.ModifiedOn = DateTimeOffset.Now;
                                        Entities.Entry(clientChargeBack).State = System.Data.Entity.EntityState.Modified;
                                        Entities.SaveChanges();
                                    }
                                    // Both contexts are saved once for each selected invoice,
                                    // whether or not the invoice matched.
                                    unitOfWork1.SaveChanges();
                                }
                            }
                            // Names are HTML-encoded and amounts are formatted as currency. The
                            // continue keeps an approved item out of the refused list.
                            SBSuccess.Append("<li> Customer :<b>" + System.Net.WebUtility.HtmlEncode(customername) + "</b> for Amount = " + chargeBackApproval[count].InvoiceSum.ToString("c") + "</li>");
                            recordSuccessCount++;
                            continue;
                        }
                        SBFailure.Append("<li> Customer :<b>" + System.Net.WebUtility.HtmlEncode(customername) + "</b> for Amount = " + chargeBackApproval[count].InvoiceSum.ToString("c") + "</li>");
                        recordCount++;
                    }
                }
                unitOfWork1.SaveChanges();
                unitOfWork.SaveChanges();
            }
            string message = string.Empty;
            // Each section is added only if it has entries, so an empty request gives an empty
            // message.
            if (recordSuccessCount > 0)
            {
                message += ("Following Customer(s) Charge Backs Approved" + SBSuccess.ToString()) + "</ul>";
            }
            if (recordCount > 0)
            {
                message += "<div style='color:red;' >" + "User Cant Approve for Following Customer(s) Charge Backs <ul>" + SBFailure.ToString() + "</ul></div>";
            }
            // Status is Active only when no item was refused. For example, three items with one
            // refused return InActive, even though two were approved and saved.
            return new ResponseModel { Id = 0, Message = message, ResponseObject = chargeID, Status = (recordCount == 0) ? (int)GlobalEnums.Status.Active : (int)GlobalEnums.Status.InActive };
        }

        /// <summary>
        /// Maps a charge-back type to a transaction type id; unrecognised types return 0.
        /// </summary>
        public int setTransactionChargebackType(int chargebacktype)
        {
            int transactionChargeBack = 0;
            if (chargebacktype == (int)GlobalEnums.ChargeBackType.Dilutive)
            {
                transactionChargeBack = (int)GlobalEnums.TransactionType.ChargeBackDilutive;
            }
            else if (chargebacktype == (int)GlobalEnums.ChargeBackType.NonDilutive)
            {
                transactionChargeBack = (int)GlobalEnums.TransactionType.ChargeBackNonDilutive;
            }
            return transactionChargeBack;
        }
        /// <summary>
        /// Soft-deletes the selected charge backs and their invoices in one serializable scope.
        /// </summary>
        public int DeleteClientChargeBacks(ChargeBackApproveDeleteModel chargeback)
        {
            int result = -1;
            using (var unitOfWork = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
            using (var unitOfWork1 = new UnitOfWork(Entities, true))
            {
                // A null selection skips the loop, but the invoice repository is still called with
                // the model.
                for (int count = 0; chargeback.selectedChargeBacks != null && count < chargeback.selectedChargeBacks.Count; count++)
                {

                    int? chrgbackid = chargeback.selectedChargeBacks[count].Id;
                    var cblist = Entities.Set<ClientChargeBack>().Where(clnt => clnt.IsActive == true && clnt.Id == chrgbackid).FirstOrDefault();
                    if (cblist != null)
                    {
                        cblist.IsActive = false;
                        // The deleting user and time are written into CreatedBy and CreatedOn.
                        cblist.CreatedBy = chargeback.UserId;
                        cblist.CreatedOn = DateTimeOffset.Now;
                        Update(cblist, true);
                    }
                }
                result = InvoiceRepository.DeleteClientChargeBackInvoices(chargeback);
                unitOfWork1.SaveChanges();
                // Whenever both commits are reached, the method returns 1.
                result = 1;
                unitOfWork.SaveChanges();

            }
            return result;
        }
    }
}

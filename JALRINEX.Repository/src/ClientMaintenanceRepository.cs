/*
 * Persists client maintenance entries and the records that depend on them. Save writes the
 * ClientMaintenance row through the base EntityFrameworkRepository inside a serializable
 * transaction scope. Then, by MaintenanceTypeId, it attaches documents, posts ledger Transaction
 * rows, updates invoices, charge backs or eligibility, starts workflow steps and refreshes
 * estimated fees through the injected repositories. GetInvoiceDetailswithSP_Discount sorts each
 * paid invoice into fully paid, discounted or short paid against a percentage threshold, and its
 * totals feed the Transaction amounts. GetTransactionNo builds the next per-client number, and
 * DeleteClientMaintenance deactivates selected records; this class's own queries and base saves
 * share one DbContext.
 */
namespace JALRINEX.Repository
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Data.Entity.Infrastructure;
    using System.Linq;
    using System.Linq.Expressions;
    using JALRINEX.Common;
    using JALRINEX.Models;
    using System.Data;
    using System;
    using System.IO;



    public class ClientMaintenanceRepository : EntityFrameworkRepository<ClientMaintenance, int>, IClientMaintenanceRepository
    {
        /// <summary>
        /// Holds the same instance as the base DbContext, so direct Set&lt;T&gt;() queries in this
        /// class and base.Create/base.Update work on the same tracked entities.
        /// </summary>
        public DbContext Entities { get; set; }
        /// <summary>
        /// None of these repositories is assigned in this class, and Save calls them without null
        /// checks, so each must be set before Save reaches a branch that uses it.
        /// </summary>
        public IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        public IDocumentRepository DocumentRepository { get; set; }
        public IInvoiceRepository InvoiceRepository { get; set; }
        public ITransactionReportRepository TransactionRepository { get; set; }
        public IClientCashRepository ClientCashRepository { get; set; }
        public IClientOnAccountCashRepository ClientOnAccountCashRepository { get; set; }
        public IClientEligibilityRepository ClientEligibilityRepository { get; set; }
        public IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }
        public INotesHistoryRepository NotesHistoryRepository { get; set; }

        public ClientMaintenanceRepository()
        {
            // One context is created per repository instance and given to both properties;
            // replacing only one of them would split queries and saves across two contexts.
            this.Entities = new JALRINEXEntities();
            this.DbContext = this.Entities;
        }
        public int Save(ClientMaintenanceSetupModel model)
        {
            // Fixed at -1 and used only as a sign multiplier: a positive cash discount or minus
            // adjustment multiplied by it becomes negative, e.g. a discount of 5 becomes -5.
            int randomNumber = -1;

            //unit of work 
            using (IUnitOfWork unitOfWork = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
            {

                // The maintenance row is saved here, before any branch runs, because the branches
                // read model.ClientMaintenance.Id and the Ids of its child collections to link
                // documents, transactions, notes and workflow steps.
                using (IUnitOfWork unitOfWork1 = new UnitOfWork(this.Entities))
                {
                    // A positive Id means an existing row to update; 0 or a negative Id creates a
                    // new one.
                    if (model.ClientMaintenance.Id > 0)
                    {
                        base.Update(model.ClientMaintenance, true);
                    }
                    else
                    {
                        base.Create(model.ClientMaintenance);
                    }
                  
                    //save the record 
                    unitOfWork1.SaveChanges();

                }
                // Type 1 only queues a FundingPhase1 step of the Funding workflow for this
                // maintenance Id; CreatedBy.Value throws if CreatedBy is null.
                if (model.ClientMaintenance.MaintenanceTypeId == 1)
                {
                    this.WorkFlowRepository.Save(new WorkFlowTransaction() { WorkFlowRuleId = (int)GlobalEnums.WorkFlowRule.FundingPhase1, WorkFlowId = (int)GlobalEnums.WorkFlow.Funding, WorkFlowForId = model.ClientMaintenance.Id, WorkFlowDate = DateTimeOffset.Now, CreatedBy = model.ClientMaintenance.CreatedBy.Value, CreatedOn = DateTimeOffset.Now }, false);

                }
                else if (model.ClientMaintenance.MaintenanceTypeId == 2)
                {

                    //-- ADD Document 
                    if (model.Documents.Count() > 0)
                    {
                        // Each document is linked to the first ClientCashes entry through
                        // DocumentTypeValue. Documents must be non-null because Count() is called
                        // without a check, and ClientCashes must have at least one entry or
                        // First() throws.
                        foreach (var item in model.Documents)
                        {
                            item.DocumentTypeValue = model.ClientMaintenance.ClientCashes.First().Id;
                        }
                        this.DocumentRepository.SaveList(model.Documents);

                    }

                    //-- add transaction 

                    List<Transaction> transactions = new List<Transaction>(); ;
                    if (model.Invoices != null && model.Invoices.Count() > 0)
                    {
                        // Classifies the invoices against ShortPayPercentage, then stores the paid
                        // amounts against the first cash record, with MaintenanceType 2 marking
                        // the source; the classified list also supplies the totals below.
                        ClientCashInvoiceLiteModel cashInvoice = this.GetInvoiceDetailswithSP_Discount(model.Invoices, model.ShortPayPercentage, model.ClientMaintenance.ClientId.Value, model.ClientMaintenance.CreatedBy.Value);
                        cashInvoice.CashAppId = model.ClientMaintenance.ClientCashes.FirstOrDefault().Id;
                        cashInvoice.MaintenanceType = 2;
                        InvoiceRepository.SavePaidAmount(cashInvoice);

                        // Main cash application row: collateral drops by the invoice total, and
                        // the cash discount is added to collected and subtracted from discounts.
                        // Example: invoices of 1000 paid 1000 and 500 paid 480 at 90 percent, with
                        // a cash discount of 5, give CollateralAmount -1500, CollectedAmount 1480
                        // + 5 = 1485 and Discounts 20 - 5 = 15.
                        transactions.Add(new Transaction()
                        {
                            TypeId = (int)GlobalEnums.TransactionType.CashApplication,
                            TypeValue = model.ClientMaintenance.ClientCashes.First().Id,
                            ClientId = model.ClientMaintenance.ClientId,
                            SubLoanTypeId = model.SubLoanType,
                            SubLoanSetupId = model.ClientMaintenance.SubLoanSetupId,
                            CollateralAmount = -(cashInvoice.CashInvoices.Where(x => x.Id > 0).Sum(y => y.InvoiceAmount)),
                            CollectedAmount = cashInvoice.CashInvoices.Where(x => x.Id > 0).Sum(y => y.PaidAmount) + model.ClientMaintenance.ClientCashes.First().Discount,
                            Discounts = cashInvoice.CashInvoices.Where(x => x.Id > 0).Sum(y => y.DiscountAmount) + ((model.ClientMaintenance.ClientCashes.First().Discount) * (decimal)randomNumber),
                            RemittanceAdvice = model.ClientMaintenance.ClientCashes.First().CheckNo,
                            IsActive = true,
                            IsArchive = false,
                            CreatedBy = model.ClientMaintenance.CreatedBy,
                            CreatedOn = DateTimeOffset.Now,
                            DateApproved = DateTimeOffset.Now
                        });

                        // A second row is posted only when at least one invoice fell below the
                        // threshold; its positive CollateralAmount is the summed shortage, e.g.
                        // 1000 paid 800 adds 200 back.
                        if (cashInvoice.CashInvoices.Any(x => x.PaymentStatus == "ShortPay"))
                        {
                            transactions.Add(new Transaction()
                            {
                                TypeId = (int)GlobalEnums.TransactionType.ShortPay,
                                TypeValue = model.ClientMaintenance.ClientCashes.First().Id,
                                ClientId = model.ClientMaintenance.ClientId,
                                SubLoanTypeId = model.SubLoanType,
                                SubLoanSetupId = model.ClientMaintenance.SubLoanSetupId,
                                CollateralAmount = cashInvoice.CashInvoices.Where(x => x.Id > 0).Sum(x => x.ShortageAmount).Value,
                                IsActive = true,
                                IsArchive = false,
                                CreatedBy = model.ClientMaintenance.CreatedBy,
                                CreatedOn = DateTimeOffset.Now,
                                DateApproved = DateTimeOffset.Now
                            });
                        }
                    }

                    // Non-factored cash is recorded as collected only and leaves CollateralAmount
                    // unset.
                    if (model.ClientMaintenance.ClientCashes.First().NonFactoredCash > 0)
                    {
                        transactions.Add(new Transaction()
                        {
                            TypeId = (int)GlobalEnums.TransactionType.CashApplication,
                            TypeValue = model.ClientMaintenance.ClientCashes.First().Id,
                            SubType = (int)GlobalEnums.TransactionSubType.Non_Factored,
                            ClientId = model.ClientMaintenance.ClientId,
                            SubLoanTypeId = model.SubLoanType,
                            SubLoanSetupId = model.ClientMaintenance.SubLoanSetupId,
                            CollectedAmount = model.ClientMaintenance.ClientCashes.First().NonFactoredCash,
                            RemittanceAdvice = model.ClientMaintenance.ClientCashes.First().CheckNo,
                            IsActive = true,
                            IsArchive = false,
                            CreatedBy = model.ClientMaintenance.CreatedBy,
                            CreatedOn = DateTimeOffset.Now,
                            DateApproved = DateTimeOffset.Now
                        });
                    }
                    // Unapplied cash lowers collateral and raises collected by the same amount,
                    // e.g. 300 gives -300 and 300.
                    if (model.ClientMaintenance.ClientCashes.First().UnAppliedCash > 0)
                    {
                        transactions.Add(new Transaction()
                        {
                            TypeId = (int)GlobalEnums.TransactionType.CashApplication,
                            TypeValue = model.ClientMaintenance.ClientCashes.First().Id,
                            SubType = (int)GlobalEnums.TransactionSubType.ClientCashUnApplied,
                            ClientId = model.ClientMaintenance.ClientId,
                            SubLoanTypeId = model.SubLoanType,
                            SubLoanSetupId = model.ClientMaintenance.SubLoanSetupId,
                            CollateralAmount = -(model.ClientMaintenance.ClientCashes.First().UnAppliedCash),
                            CollectedAmount = model.ClientMaintenance.ClientCashes.First().UnAppliedCash,
                            RemittanceAdvice = model.ClientMaintenance.ClientCashes.First().CheckNo,
                            IsActive = true,
                            IsArchive = false,
                            CreatedBy = model.ClientMaintenance.CreatedBy,
                            CreatedOn = DateTimeOffset.Now,
                            DateApproved = DateTimeOffset.Now
                        });
                    }

                    // ABL cash lowers collateral by its amount except on ApprovedTrade sub loans,
                    // where CollateralAmount is 0 and only the collected amount is posted.
                    if (model.ClientMaintenance.ClientCashes.First().ABLCash > 0)
                    {
                        transactions.Add(new Transaction()
                        {
                            TypeId = (int)GlobalEnums.TransactionType.CashApplication,
                            TypeValue = model.ClientMaintenance.ClientCashes.First().Id,
                            SubType = (int)GlobalEnums.TransactionSubType.ClientCashABLCash,
                            ClientId = model.ClientMaintenance.ClientId,
                            SubLoanTypeId = model.SubLoanType,
                            SubLoanSetupId = model.ClientMaintenance.SubLoanSetupId,
                            CollateralAmount = model.SubLoanType != (int)GlobalEnums.SubLoanType.ApprovedTrade ? -(model.ClientMaintenance.ClientCashes.First().ABLCash) : 0,
                            CollectedAmount = model.ClientMaintenance.ClientCashes.First().ABLCash,
                            RemittanceAdvice = model.ClientMaintenance.ClientCashes.First().CheckNo,
                            IsActive = true,
                            IsArchive = false,
                            CreatedBy = model.ClientMaintenance.CreatedBy,
                            CreatedOn = DateTimeOffset.Now,
                            DateApproved = DateTimeOffset.Now
                        });
                    }
                    // All rows of this branch go in one call; the list can be empty when no
                    // invoices were given and none of the cash amounts is positive.
                    this.TransactionRepository.Save(transactions);
                    // model.Notes itself must be non-null; the note is saved only when it has text
                    // and the first cash record already has an Id, which it then receives as
                    // TypeValue.
                    if (!string.IsNullOrEmpty(model.Notes.Notes) && model.ClientMaintenance.ClientCashes.FirstOrDefault() != null && model.ClientMaintenance.ClientCashes.FirstOrDefault().Id > 0)
                    {
                        //save the notes if exists
                        model.Notes.TypeValue = model.ClientMaintenance.ClientCashes.FirstOrDefault().Id;
                        this.NotesHistoryRepository.Save(model.Notes);
                    }
                    //update client estimated fee lytd
                    this.ClientEstimatedFeeRepository.UpdateClientEstimatedFee();
                }
                else if (model.ClientMaintenance.MaintenanceTypeId == 4 || model.ClientMaintenance.MaintenanceTypeId == 5)
                {
                    if (model.Invoices != null && model.Invoices.Count() > 0)
                    {
                        // Invoices are tied to the last ClientChargeBacks entry; that collection
                        // must be non-empty or LastOrDefault() returns null and .Id throws.
                        this.InvoiceRepository.BulkInvoiceChargeBacksUpdate(model.Invoices, model.ClientMaintenance.ClientChargeBacks.LastOrDefault().Id);
                    }
                    // Type 4 uses workflow rule id 25 and type 5 uses 26, both in the
                    // Client_ChargeBack workflow.
                    int workflow = model.ClientMaintenance.MaintenanceTypeId == 4 ? 25 : 26;
                    this.WorkFlowRepository.Save(
                        new WorkFlowTransaction()
                        {
                            WorkFlowRuleId = workflow,
                            WorkFlowId = (int)GlobalEnums.WorkFlow.Client_ChargeBack,
                            WorkFlowForId = model.ClientMaintenance.Id,
                            WorkFlowDate = DateTimeOffset.Now,
                            CreatedBy = model.ClientMaintenance.CreatedBy.Value,
                            CreatedOn = DateTimeOffset.Now
                        }, false);

                }
                else if (model.ClientMaintenance.MaintenanceTypeId == 10) //collateral adjustment 
                {
                    Transaction transaction = new Transaction();
                    transaction.TypeId = (int)GlobalEnums.TransactionType.CollateralAdjustment;
                    transaction.TypeValue = model.ClientMaintenance.ClientCollateralAdjustments.FirstOrDefault().Id;
                    transaction.ClientId = model.ClientMaintenance.ClientId;

                    var amountPlus = model.ClientMaintenance.ClientCollateralAdjustments.FirstOrDefault().AdjustmentPlusAmt;
                    var amountMinus = model.ClientMaintenance.ClientCollateralAdjustments.FirstOrDefault().AdjustmentMinusAmt;
                    // A positive minus amount is turned negative; a zero or already negative one
                    // passes through unchanged.
                    var curentAmount = amountMinus > 0 ? amountMinus * randomNumber : amountMinus;
                    transaction.SubLoanSetupId = model.ClientMaintenance.SubLoanSetupId;
                    transaction.SubLoanTypeId = model.SubLoanType;

                    // The plus amount wins whenever it is positive. Example: plus 0 and minus 300
                    // give -300; plus 500 and minus 300 give 500 and the minus amount is ignored.
                    transaction.CollateralAmount = amountPlus > 0 ? amountPlus : curentAmount;

                    // SubType carries the sub loan type here, the same value as SubLoanTypeId.
                    transaction.SubType = model.SubLoanType; //applicable to transactions
                    transaction.IsActive = true;
                    transaction.IsArchive = false;
                    transaction.CreatedBy = model.ClientMaintenance.CreatedBy;
                    transaction.CreatedOn = DateTimeOffset.Now;
                    transaction.DateApproved = DateTimeOffset.Now;
                    this.TransactionRepository.Save(transaction, false);
                    //update client estimated fee lytd
                    this.ClientEstimatedFeeRepository.UpdateClientEstimatedFee();

                }
                else if (model.ClientMaintenance.MaintenanceTypeId == 7)
                {// loan adjustment
                    Transaction transaction = new Transaction();
                    transaction.TypeId = (int)GlobalEnums.TransactionType.LoanAdjustment;
                    transaction.TypeValue = model.ClientMaintenance.ClientLoanAdjustments.FirstOrDefault().Id;
                    transaction.ClientId = model.ClientMaintenance.ClientId;
                    transaction.SubLoanTypeId = model.SubLoanType;
                    transaction.SubLoanSetupId = model.ClientMaintenance.SubLoanSetupId;
                    // The adjustment type selects which one column receives the amount: types 3, 2
                    // and ClientCashCredit go to CollectedAmount, 4 to ClientAdvances,
                    // ClientWriteOff to WriteOff, and any other type to Fees.
                    if (model.ClientMaintenance.ClientLoanAdjustments.First().AdjustmentTypeId == 3 || model.ClientMaintenance.ClientLoanAdjustments.First().AdjustmentTypeId == 2 || model.ClientMaintenance.ClientLoanAdjustments.First().AdjustmentTypeId == (int)GlobalEnums.AdjustmentType.ClientCashCredit)
                    {
                        transaction.CollectedAmount = model.ClientMaintenance.ClientLoanAdjustments.FirstOrDefault().LoanAdjustmentAmount;
                    }
                    else if (model.ClientMaintenance.ClientLoanAdjustments.First().AdjustmentTypeId == 4) ////if the adjustment type is advances. 
                    {
                        transaction.ClientAdvances = model.ClientMaintenance.ClientLoanAdjustments.FirstOrDefault().LoanAdjustmentAmount;
                    }
                    //ClientAdjustmentType = BadDebt
                    else if (model.ClientMaintenance.ClientLoanAdjustments.First().AdjustmentTypeId == (int)GlobalEnums.AdjustmentType.ClientWriteOff)
                    {
                        transaction.WriteOff = model.ClientMaintenance.ClientLoanAdjustments.FirstOrDefault().LoanAdjustmentAmount;
                    }
                    else
                    {
                        transaction.Fees = model.ClientMaintenance.ClientLoanAdjustments.FirstOrDefault().LoanAdjustmentAmount;
                    }
                    transaction.Notes = model.ClientMaintenance.ClientLoanAdjustments.FirstOrDefault().Notes;
                    // The adjustment type is also kept in FeeType, and the adjustment's FeeTypeId
                    // goes into SubType.
                    transaction.FeeType = model.ClientMaintenance.ClientLoanAdjustments.FirstOrDefault().AdjustmentTypeId;
                    transaction.SubType = model.ClientMaintenance.ClientLoanAdjustments.FirstOrDefault().FeeTypeId; //applicable to transactions - fee type
                    transaction.IsActive = true;
                    transaction.IsArchive = false;
                    transaction.CreatedBy = model.ClientMaintenance.CreatedBy;
                    transaction.CreatedOn = DateTimeOffset.Now;
                    transaction.DateApproved = DateTimeOffset.Now;
                    this.TransactionRepository.Save(transaction, false);
                    //update client estimated fee lytd
                    this.ClientEstimatedFeeRepository.UpdateClientEstimatedFee();
                }

                    ///
                    //On account cash
                ///
                else if (model.ClientMaintenance.MaintenanceTypeId == 11)
                {
                    //-- ADD Document 
                    if (model.Documents != null)
                    {
                        // Unlike the type 2 branch, Documents is null-checked here, and an empty
                        // list is still passed to SaveList.
                        foreach (var item in model.Documents)
                        {
                            item.DocumentTypeValue = model.ClientMaintenance.ClientOnAccountCashes.First().Id;
                        }
                        this.DocumentRepository.SaveList(model.Documents);

                    }

                    //-- add transaction 

                    List<Transaction> transactions = new List<Transaction>(); ;
                    if (model.Invoices != null && model.Invoices.Count() > 0)
                    {
                        // Same invoice classification and paid-amount save as the type 2 branch,
                        // but tied to the first on-account cash record with the OnAccountCash
                        // maintenance type.
                        ClientCashInvoiceLiteModel cashInvoice = this.GetInvoiceDetailswithSP_Discount(model.Invoices, model.ShortPayPercentage, model.ClientMaintenance.ClientId.Value, model.ClientMaintenance.CreatedBy.Value);
                        cashInvoice.CashAppId = model.ClientMaintenance.ClientOnAccountCashes.First().Id;
                        cashInvoice.MaintenanceType = (int)GlobalEnums.ClientMaintenanceType.OnAccountCash;
                        InvoiceRepository.SavePaidAmount(cashInvoice);
                        //compute the discount 
                        var totalDiscount = (cashInvoice.CashInvoices.Where(x => x.Id > 0).Sum(y => y.DiscountAmount) + (model.ClientMaintenance.ClientOnAccountCashes.First().Discount * randomNumber)).Value;
                        //col amount

                        var collAmount = cashInvoice.CashInvoices.Where(x => x.Id > 0).Sum(y => y.InvoiceAmount);
                        // Stays 0 unless an invoice was short paid; the shortage is then counted
                        // once in the on-account row below and again in the separate ShortPay row.
                        var shortageAmount = Decimal.Zero;

                        if (cashInvoice.CashInvoices.Any(x => x.PaymentStatus == "ShortPay"))
                        {
                            shortageAmount = cashInvoice.CashInvoices.Where(x => x.Id > 0).Sum(x => x.ShortageAmount).Value;
                        }

                        // Collateral drops by the shortage plus the net discount, where a negative
                        // net discount counts as 0. Example: shortage 200, invoice discounts 50
                        // and cash discount 10 give totalDiscount 40 and CollateralAmount -240;
                        // with a cash discount of 60, totalDiscount is -10 and CollateralAmount is
                        // -200.
                        transactions.Add(new Transaction()
                        {
                            TypeId = (int)GlobalEnums.TransactionType.OnAccountCash,
                            TypeValue = model.ClientMaintenance.ClientOnAccountCashes.First().Id,
                            ClientId = model.ClientMaintenance.ClientId,
                            SubLoanTypeId = model.SubLoanType,
                            SubLoanSetupId = model.ClientMaintenance.SubLoanSetupId,
                            CollateralAmount = -(shortageAmount + (totalDiscount > decimal.Zero ? totalDiscount : decimal.Zero)),
                            Discounts = totalDiscount,
                            RemittanceAdvice = model.ClientMaintenance.ClientOnAccountCashes.First().CheckNo,
                            IsActive = true,
                            IsArchive = false,
                            CreatedBy = model.ClientMaintenance.CreatedBy,
                            CreatedOn = DateTimeOffset.Now,
                            DateApproved = DateTimeOffset.Now
                        });

                        // Mirrors the ShortPay row of the type 2 branch, keyed by the on-account
                        // cash Id.
                        if (cashInvoice.CashInvoices.Any(x => x.PaymentStatus == "ShortPay"))
                        {
                            transactions.Add(new Transaction()
                            {
                                TypeId = (int)GlobalEnums.TransactionType.ShortPay,
                                TypeValue = model.ClientMaintenance.ClientOnAccountCashes.First().Id,
                                ClientId = model.ClientMaintenance.ClientId,
                                SubLoanTypeId = model.SubLoanType,
                                SubLoanSetupId = model.ClientMaintenance.SubLoanSetupId,
                                CollateralAmount = cashInvoice.CashInvoices.Where(x => x.Id > 0).Sum(x => x.ShortageAmount).Value,
                                IsActive = true,
                                IsArchive = false,
                                CreatedBy = model.ClientMaintenance.CreatedBy,
                                CreatedOn = DateTimeOffset.Now,
                                DateApproved = DateTimeOffset.Now
                            });
                        }
                    }


                    //Update On-account cash and apply on-account cash; bal bpl
                    if (model.ClientMaintenance.ClientOnAccountCashes.First().ParentId == 0)
                    {
                        // A ParentId of 0 marks the on-account cash as coming straight from a
                        // client cash record, so that record (CashId) is flagged as applied;
                        // CashId must have a value.
                        this.ClientCashRepository.UpdateOnAccountCash(new ClientCashLiteModel()
                        {
                            Id = model.ClientMaintenance.ClientOnAccountCashes.First().CashId.Value,
                            CreatedBy = model.ClientMaintenance.CreatedBy.Value,
                            IsOnAccountApplied = true,
                            OnAccountAppliedDate = DateTimeOffset.Now
                        });
                    }
                    else
                    {
                        // Otherwise the parent on-account cash record is flagged as applied
                        // instead.
                        this.ClientOnAccountCashRepository.UpdateOnAccountCash(new ClientCashLiteModel()
                        {
                            Id = model.ClientMaintenance.ClientOnAccountCashes.First().ParentId,
                            CreatedBy = model.ClientMaintenance.CreatedBy.Value,
                            IsOnAccountApplied = true,
                            OnAccountAppliedDate = DateTimeOffset.Now
                        });
                    }

                    // The transactions are saved after the applied flag has been updated.
                    this.TransactionRepository.Save(transactions);
                    // model.Notes must be non-null; the note is linked to the first on-account
                    // cash record only when it has text and that record has an Id.
                    if (!string.IsNullOrEmpty(model.Notes.Notes) && model.ClientMaintenance.ClientOnAccountCashes.FirstOrDefault() != null && model.ClientMaintenance.ClientOnAccountCashes.FirstOrDefault().Id > 0)
                    {
                        //save the notes if exists
                        model.Notes.TypeValue = model.ClientMaintenance.ClientOnAccountCashes.FirstOrDefault().Id;
                        this.NotesHistoryRepository.Save(model.Notes);
                    }
                    //update client estimated fee lytd
                    this.ClientEstimatedFeeRepository.UpdateClientEstimatedFee();

                }
                else if (model.ClientMaintenance.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.Eligibility)
                {

                    // Eligibility entries are passed on in bulk; no transaction or workflow row is
                    // written for this type.
                    this.InvoiceRepository.BulkInvoiceEligibilityUpdate(model.ClientMaintenance.ClientEligibilities);

                }
                else if (model.ClientMaintenance.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.ClientEstimatedFee)
                {

                }

                    ///
                    //Contingent Liability 
                ///
                else if (model.ClientMaintenance.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.ContingentLiability)
                {
                    // Documents are linked to the first contingent liability and saved only when
                    // the list is non-null and non-empty.
                    if (model.Documents != null && model.Documents.Count() > 0)
                    {
                        foreach (var item in model.Documents)
                        {
                            item.DocumentTypeValue = model.ClientMaintenance.ContingentLiabilities.First().Id;
                        }
                        this.DocumentRepository.SaveList(model.Documents);
                    }

                    // Contingent liability posts one row with no collateral or collected amount:
                    // the fee total goes to Fees and the control number to AssignmentNo.
                    Transaction transaction = new Transaction();
                    transaction.TypeId = (int)GlobalEnums.TransactionType.ContingentLiability;
                    transaction.TypeValue = model.ClientMaintenance.ContingentLiabilities.First().Id;
                    transaction.SubLoanSetupId = model.ClientMaintenance.SubLoanSetupId;
                    transaction.SubLoanTypeId = model.SubLoanType;

                    transaction.Notes = model.ClientMaintenance.ContingentLiabilities.FirstOrDefault().Notes;
                    transaction.ClientId = model.ClientMaintenance.ClientId;
                    transaction.AssignmentNo = model.ClientMaintenance.ContingentLiabilities.FirstOrDefault().ControlNumber; //applicable to transactions
                    transaction.Fees = model.ClientMaintenance.ContingentLiabilities.FirstOrDefault().TotalFee;
                    transaction.IsActive = true;
                    transaction.IsArchive = false;
                    transaction.CreatedBy = model.ClientMaintenance.CreatedBy;
                    transaction.CreatedOn = DateTimeOffset.Now;
                    transaction.DateApproved = DateTimeOffset.Now;
                    this.TransactionRepository.Save(transaction, false);
                    //update client estimated fee lytd
                    this.ClientEstimatedFeeRepository.UpdateClientEstimatedFee();
                }
                else if (model.ClientMaintenance.MaintenanceTypeId == (int)GlobalEnums.ClientMaintenanceType.MaturityPayment)
                {
                    // Documents must be non-null here, since Count() is called without a check.
                    if (model.Documents.Count() > 0)
                    {
                        foreach (var item in model.Documents)
                        {
                            item.DocumentTypeValue = model.ClientMaintenance.ClientMaturityPayments.First().Id;
                        }
                        this.DocumentRepository.SaveList(model.Documents);

                    }


                    List<Transaction> transactions = new List<Transaction>(); ;
                    if (model.Invoices != null && model.Invoices.Count() > 0)
                    {
                        ClientCashInvoiceLiteModel cashInvoice = this.GetInvoiceDetailswithSP_Discount(model.Invoices, model.ShortPayPercentage, model.ClientMaintenance.ClientId.Value, model.ClientMaintenance.CreatedBy.Value);
                        cashInvoice.CashAppId = model.ClientMaintenance.ClientMaturityPayments.FirstOrDefault().Id;
                        cashInvoice.MaintenanceType = (int)GlobalEnums.ClientMaintenanceType.MaturityPayment;
                        InvoiceRepository.SavePaidAmount(cashInvoice);
                        // Unlike cash application, the maturity payment row posts the raw paid and
                        // discount totals with no cash-discount adjustment, and no ShortPay row is
                        // added even when an invoice is short paid.
                        transactions.Add(new Transaction()
                        {
                            TypeId = (int)GlobalEnums.TransactionType.MaturityPayment,
                            TypeValue = model.ClientMaintenance.ClientMaturityPayments.First().Id,
                            ClientId = model.ClientMaintenance.ClientId,
                            SubLoanTypeId = model.SubLoanType,
                            SubLoanSetupId = model.ClientMaintenance.SubLoanSetupId,
                            CollateralAmount = -(cashInvoice.CashInvoices.Where(x => x.Id > 0).Sum(y => y.InvoiceAmount)),
                            CollectedAmount = cashInvoice.CashInvoices.Where(x => x.Id > 0).Sum(y => y.PaidAmount),
                            Discounts = cashInvoice.CashInvoices.Where(x => x.Id > 0).Sum(y => y.DiscountAmount),
                            RemittanceAdvice = model.ClientMaintenance.ClientMaturityPayments.First().CheckNo,
                            IsActive = true,
                            IsArchive = false,
                            CreatedBy = model.ClientMaintenance.CreatedBy,
                            CreatedOn = DateTimeOffset.Now,
                            DateApproved = DateTimeOffset.Now
                        });
                    }

                    // Called even when the list is empty because no invoices were given.
                    this.TransactionRepository.Save(transactions);

                }
                // Reached only after the chosen branch completes, so the outer unit covers the
                // maintenance save and every dependent write of this call.
                unitOfWork.SaveChanges();
                // The Id is the one set by the inner save, so for a new record it is the freshly
                // assigned key.
                return model.ClientMaintenance.Id;
            }
        }
        /// <summary>
        /// Sorts each invoice by how its PaidAmount compares with shortPay percent of its
        /// InvoiceAmount and returns two lists: Invoices to update, including any new credit
        /// invoices, and CashInvoices with the status and the discount or shortage of each.
        /// InvoiceAmount and PaidAmount must both have values, since .Value is read on them in
        /// every branch.
        /// </summary>
        private ClientCashInvoiceLiteModel GetInvoiceDetailswithSP_Discount(IEnumerable<Invoice> model, decimal shortPay, int clientId, int createdBy)
        {
            List<Invoice> invoiceResults = new List<Invoice>();
            List<ClientCashInvoiceModel> cashInvoiceResults = new List<ClientCashInvoiceModel>();
            foreach (Invoice invoice in model)
            {
                // Exactly paid invoices get status "Equal" and no discount or shortage.
                if (invoice.InvoiceAmount == invoice.PaidAmount)
                {
                    invoiceResults.Add(invoice);
                    cashInvoiceResults.Add(new ClientCashInvoiceModel() { Id = invoice.Id, InvoiceAmount = invoice.InvoiceAmount.Value, PaidAmount = invoice.PaidAmount.Value, PaymentStatus = "Equal" });
                }
                else
                {//check if paidamount is less than the percentage of invoice amount
                    // Threshold for a discount. Example: InvoiceAmount 1000 and shortPay 90 give
                    // 900, so a payment of 950 is a "Discount" of 50 and a payment of 800 is a
                    // "ShortPay" of 200. A payment above the invoice amount also lands in the
                    // discount branch, with a negative DiscountAmount.
                    decimal percent = (invoice.InvoiceAmount.Value * shortPay) / 100;
                    if (invoice.PaidAmount >= percent)
                    {
                        //resulting to discount
                        invoiceResults.Add(invoice);
                        cashInvoiceResults.Add(new ClientCashInvoiceModel()
                        {
                            Id = invoice.Id,
                            InvoiceAmount = invoice.InvoiceAmount.Value,
                            PaidAmount = invoice.PaidAmount.Value,
                            PaymentStatus = "Discount",
                            DiscountAmount = invoice.InvoiceAmount - invoice.PaidAmount

                        });
                    }
                    else
                    {
                        // The shortage is kept as a non-nullable value because it becomes the
                        // amount of the credit invoice below.
                        decimal shortage = invoice.InvoiceAmount.Value - invoice.PaidAmount.Value;
                        cashInvoiceResults.Add(new ClientCashInvoiceModel()
                        {
                            Id = invoice.Id,
                            InvoiceAmount = invoice.InvoiceAmount.Value,
                            PaidAmount = invoice.PaidAmount.Value,
                            PaymentStatus = "ShortPay",
                            ShortageAmount = invoice.InvoiceAmount - invoice.PaidAmount

                        });

                        //create credit invoices 
                        Invoice newInv = new Invoice();
                        // Id 0 marks the credit invoice as new. It is added only to the invoice
                        // list, so the Id > 0 filters used on CashInvoices in Save never see it.
                        newInv.Id = 0;
                        newInv.InvoiceAmount = shortage;
                        newInv.CreatedBy = createdBy;
                        newInv.CreatedOn = DateTimeOffset.Now;
                        invoiceResults.Add(newInv);

                        // The credit invoice is listed ahead of the short-paid invoice it covers.
                        invoiceResults.Add(invoice);
                    }

                }
            }

            return new ClientCashInvoiceLiteModel()
            {
                Invoices = invoiceResults,
                CashInvoices = cashInvoiceResults
            };
        }

        /// <summary>
        /// function to get the transaction no and increment.
        /// </summary>
        /// <param name="clientId"></param>
        /// <returns></returns>
        public string GetTransactionNo(int clientId)
        {
            // The client must be active and not archived, or FirstOrDefault() returns null and
            // reading CompanyName throws; the company name also needs at least three characters
            // for the Substring below.
            var clientInitial = Entities.Set<ClientDetail>().Where(x => x.Id == clientId && x.IsActive == true && x.IsArchive == false).FirstOrDefault().CompanyName;
            // Strips the three-letter prefix and takes the highest remaining suffix across this
            // client's records; Max is a string comparison, which matches numeric order only while
            // every suffix has the same zero-padded width. With no records the result is null.
            var lastNumber = Entities.Set<ClientMaintenance>().Where(x => x.ClientId == clientId).Select(x => x.TransactionNo.Substring(3)).Max();
            // Example: company "Acme Corp" and highest stored number "ACM000041" give suffix
            // "000041", parsed as 41, so the result is "ACM000042"; with no earlier records it is
            // "ACM000001".
            var transactionNo = clientInitial.Substring(0, 3).ToUpper() + string.Format("{0:000000}", string.IsNullOrWhiteSpace(lastNumber) ? 1 : int.Parse(lastNumber) + 1);
            return transactionNo;
        }

        //delete

        public int DeleteClientMaintenance(ClientFundDeleteModel clientFundDelete)
        {
            // Returns 1 when every selected record was processed and -1 on any exception; the
            // initial 0 is never returned.
            int result = 0;
            try
            {
                // All deactivations are committed together by the single SaveChanges after the
                // loop.
                using (IUnitOfWork unitOfWork = new UnitOfWork(this.Entities))
                {

                    for (int i = 0; i < clientFundDelete.SelectedRecords.Count; i++)
                    {
                        var clientfundId = clientFundDelete.SelectedRecords[i].MaintenanceId;

                        // Only active records are matched, so an Id that is missing or already
                        // deactivated is skipped without error.
                        var data = Entities.Set<ClientMaintenance>().Where(clnt => clnt.IsActive == true && clnt.Id == clientfundId).FirstOrDefault();

                        if (data != null)
                        {
                            // The record is soft deleted: it stays in the table with IsActive
                            // false.
                            data.IsActive = false;
                            // CreatedBy and CreatedOn are overwritten with the deleting user and
                            // the current time, so the original creator and creation time are
                            // lost.
                            data.CreatedBy = clientFundDelete.UserId;
                            data.CreatedOn = DateTimeOffset.Now;
                            //update the record 
                            this.Update(data, true);
                        }

                    }

                    unitOfWork.SaveChanges();
                    result = 1;
                }
                return result;
            }

            catch (Exception)
            {
                // Any failure, including a null SelectedRecords list, is reported only as -1, and
                // the exception itself is discarded.
                return -1;
            }

        }
    }
}

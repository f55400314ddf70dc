/*
 * Saves a participant maintenance entry and then records follow-up data based on its
 * ParticipantMaintenanceTypeId. Type 1 adds a workflow transaction. Type 2 adds linked documents
 * and a cash transaction. Type 3 adds a loan-adjustment transaction. Types 2 and 3 then ask
 * ParticipantEstimatedFeeRepository to recompute estimated fees. All of this runs under one
 * serializable TransactionScopeUnitOfWork, and the maintenance row is saved first so the later
 * records can refer to its Id. The class also supplies the client lookup for a participant and
 * builds the next per-client transaction number.
 */
#region Namespaces

using JALRINEX.Models;
using System.Linq;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

#endregion

namespace JALRINEX.Repository
{
    public partial class ParticipantMaintenanceRepository : EntityFrameworkRepository<ParticipantMaintenance, int>, IParticipantMaintenanceRepository
    {

        #region Properties
        /// <summary>
        /// Created in the constructor and handed to the base repository. The repositories below are
        /// assigned from outside and must be set before Save reaches the branch that uses them.
        /// </summary>
        public System.Data.Entity.DbContext Entities { get; set; }
        public IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        public IDocumentRepository DocumentRepository { get; set; }
        public IInvoiceRepository InvoiceRepository { get; set; }
        public ITransactionReportRepository TransactionRepository { get; set; }
        public IParticipantEstimatedFeeRepository ParticipantEstimatedFeeRepository { get; set; }


        #endregion Properties

        #region Constructors

        public ParticipantMaintenanceRepository()
        {
            this.Entities = new JALRINEXEntities();
            base.DbContext = this.Entities;
        }

        #endregion Constructors

        #region Public Methods
        public int Save( ParticipantMaintenanceSetupModel model)
        {
            using (IUnitOfWork transactionUnitOfWork = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
            {

                using (IUnitOfWork unitOfWork = new UnitOfWork(this.Entities))
                {
                    
                  // A positive Id means update; otherwise the entry is inserted.
                  if (model.ParticipantMaintenance.Id > 0)
                    {
                        base.Update(model.ParticipantMaintenance);
                    }
                    else
                    {

                        base.Create(model.ParticipantMaintenance);
                    }

                    unitOfWork.SaveChanges();
                }
                // Type 1 only records a workflow transaction, which points back at this
                // maintenance row through WorkFlowForId.
                if (model.ParticipantMaintenance.ParticipantMaintenanceTypeId == 1)
                {
                    //for approve work flow transaction
                    WorkFlowRepository.Save(new WorkFlowTransaction()
                    {
                        WorkFlowRuleId = 22,
                        WorkFlowId = 8,
                        WorkFlowForId = model.ParticipantMaintenance.Id,
                        WorkFlowDate = System.DateTimeOffset.Now,
                        CreatedBy = ((int)model.ParticipantMaintenance.CreatedBy),
                        CreatedOn = System.DateTimeOffset.Now
                    }, false);
                }
                else if (model.ParticipantMaintenance.ParticipantMaintenanceTypeId == 2)
                {

                    // Documents are tied to the first ParticipantCashes entry by copying its Id
                    // into DocumentTypeValue. Type 2 therefore needs at least one cash entry,
                    // because First() throws on an empty collection.
                    if (model.Documents.Count() > 0)
                    {
                        foreach (var item in model.Documents)
                        {
                            item.DocumentTypeValue = model.ParticipantMaintenance.ParticipantCashes.First().Id;
                        }
                        DocumentRepository.SaveList(model.Documents);
                    }


                    //For Transaction

                    var transactionList = new List<Transaction>();

                    // A single transaction is built from the first cash entry's Id, payment amount
                    // and check number, and any further cash entries are not turned into
                    // transactions.
                    transactionList.Add(new Transaction()
                    {
                        TypeId = 12,
                        TypeValue = model.ParticipantMaintenance.ParticipantCashes.First().Id,
                        ClientId = model.ParticipantMaintenance.ClientId,
                        SubLoanSetupId = model.ParticipantMaintenance.SubLoanSetupId,
                        SubLoanTypeId = model.SubLoanType,
                        CollectedAmount = model.ParticipantMaintenance.ParticipantCashes.First().PaymentAmount,
                        RemittanceAdvice = model.ParticipantMaintenance.ParticipantCashes.First().CheckNo,
                        IsActive = true,
                        IsArchive = false,
                        ParticipantId = model.ParticipantMaintenance.ParticipantId,
                        CreatedBy = model.ParticipantMaintenance.CreatedBy,
                        CreatedOn = System.DateTimeOffset.Now,
                        DateApproved = System.DateTimeOffset.Now
                    });

                    TransactionRepository.Save(transactionList);
                    // The fee recompute runs after the transaction list is saved and still inside
                    // the outer scope.
                    this.ParticipantEstimatedFeeRepository.UpdateParticipantEstimatedFee();

                }
                else if (model.ParticipantMaintenance.ParticipantMaintenanceTypeId == 3)
                {

                    var transaction = new Transaction();
                    
                    
                    transaction.TypeId = 13;
                    // Type 3 reads only the first ParticipantLoanAdjustments entry, which it
                    // fetches separately for each field it copies.
                    transaction.TypeValue = model.ParticipantMaintenance.ParticipantLoanAdjustments.FirstOrDefault().Id;
                    transaction.ClientId = model.ParticipantMaintenance.ClientId;
                    transaction.SubLoanSetupId = model.ParticipantMaintenance.SubLoanSetupId;
                    transaction.SubLoanTypeId = model.SubLoanType;
                    transaction.Fees = model.ParticipantMaintenance.ParticipantLoanAdjustments.FirstOrDefault().LoanAdjustmentAmount;
                    transaction.Notes = model.ParticipantMaintenance.ParticipantLoanAdjustments.FirstOrDefault().Notes;
                    transaction.FeeType = model.ParticipantMaintenance.ParticipantLoanAdjustments.FirstOrDefault().AdjustmentTypeId;
                    transaction.SubType = model.ParticipantMaintenance.ParticipantLoanAdjustments.FirstOrDefault().FeeTypeId;
                    transaction.ParticipantId = model.ParticipantMaintenance.ParticipantId;
                    transaction.IsActive = true;
                    transaction.IsArchive = false;
                    transaction.CreatedBy = model.ParticipantMaintenance.CreatedBy;
                    transaction.CreatedOn = System.DateTimeOffset.Now;
                    transaction.DateApproved = System.DateTimeOffset.Now;
                    TransactionRepository.Save(transaction, false);
                    this.ParticipantEstimatedFeeRepository.UpdateParticipantEstimatedFee();

                }
                // Any other type id skips the follow-up steps. The outer scope is saved last, and
                // the maintenance Id is returned.
                transactionUnitOfWork.SaveChanges();
                return model.ParticipantMaintenance.Id;
            }
        }

        #endregion Public Methods

        public System.Collections.Generic.IEnumerable<BaseLookupInt> GetClientListforParticipant(int participantId)
        {

            // Joins the participant's active sub-loan setups to active, unarchived clients.
            // Distinct removes repeats, so a client with several setups appears once.
            return this.Entities.Set<SubLoanSetup>().Where(x => x.IsActive == true && x.ParticipantId == participantId).Join(this.Entities.Set<ClientDetail>().Where(x => x.IsActive == true && x.IsArchive == false), subloansetup => subloansetup.ClientId, clientDetail => clientDetail.Id, (subloansetup, clientDetail) => new BaseLookupInt { text = clientDetail.CompanyName, value = clientDetail.Id }).Distinct().ToList();
        }
        /// <summary>
        /// Builds a number from the first three letters of the client's company name in upper case,
        /// followed by a six-digit counter. With no maintenance rows for the client, the counter is
        /// 1, so a name starting with Abc gives ABC000001. Otherwise the largest existing
        /// TransactionNo, compared as a string, loses its first three characters and is
        /// incremented, so ABC000041 becomes ABC000042.
        /// </summary>
        public string GetTransactionNo(int clientId)
        {
            string clientName = this.Entities.Set<ClientDetail>().Where(x => x.Id == clientId && x.IsActive == true && x.IsArchive == false).FirstOrDefault().CompanyName;
            string currentMaxTransactionNo = this.Entities.Set<ParticipantMaintenance>().Where(x => x.ClientId == clientId).Count() == 0 ? "000001" : this.Entities.Set<ParticipantMaintenance>().Where(x => x.ClientId == clientId).Select(x => x.TransactionNo).Max();
            // The literal 000001 marks an empty history. Its Substring(3) parses to 1 and is used
            // without adding one.
            if (currentMaxTransactionNo == "000001")
                return clientName.Substring(0, 3).ToUpper() + (string.Format("{0:000000}", int.Parse(currentMaxTransactionNo.Substring(3))));
            else
                return clientName.Substring(0, 3).ToUpper() + (string.Format("{0:000000}", (int.Parse(currentMaxTransactionNo.Substring(3)) + 1)));
        }
    }
}

/*
 * Persists client funding rows through the Entity Framework base repository, reads funds awaiting
 * approval from a stored procedure, and soft-deletes fundings by clearing IsActive instead of
 * removing rows. Writes run inside a TransactionScopeUnitOfWork opened at serializable isolation
 * that wraps a UnitOfWork over the shared Entities context, and the inner context save is followed
 * by the outer scope's save. Deleting by selection also gathers the linked contingent ids and
 * passes them to ContingentLiabilityRepository after the scope has closed; deleting by contingent
 * id works the other way round. Both delete methods return 1 on success and -1 on any exception.
 */
#region Namespaces

using JALRINEX.Models;
using System.Linq;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using AutoMapper;

#endregion

namespace JALRINEX.Repository
{
    public partial class ClientFundingRepository : EntityFrameworkRepository<ClientFunding, int>, IClientFundingRepository
    {
        /// <summary>
        /// These collaborators are assigned from outside the constructor. DeleteClientFunding calls
        /// ContingentLiabilityRepository, so that property must be set before a delete that finds
        /// contingent ids.
        /// </summary>
        public ITransactionReportRepository TransactionRepository { get; set; }
        public IWorkFlowTransactionRepository WorkFlowRepository { get; set; }
        public IContingentLiabilityRepository ContingentLiabilityRepository { get; set; }
        public IClientEstimatedFeeRepository ClientEstimatedFeeRepository { get; set; }



        #region Properties
        /// <summary>
        /// Created in the constructor and also given to the base repository, so base.Update/Create
        /// and the direct Set&lt;T&gt;() queries below share one context.
        /// </summary>
        public System.Data.Entity.DbContext Entities { get; set; }

        #endregion Properties
        #region Constructors

        public ClientFundingRepository()
        {
            this.Entities = new JALRINEXEntities();
            base.DbContext = this.Entities;
        }

        #endregion Constructors
        #region Public Methods

        /// <summary>
        /// A positive Id means update; zero or a negative Id is treated as a new row and inserted.
        /// </summary>
        public void Save(JALRINEX.Models.ClientFunding model)
        {
            using (IUnitOfWork transactionUnitOfWork = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
            {

                using (IUnitOfWork unitOfWork = new UnitOfWork(this.Entities))
                {


                    if (model.Id > 0)
                    {
                        base.Update(model);
                    }
                    else
                    {
                        base.Create(model);
                    }

                    unitOfWork.SaveChanges();
                }

                transactionUnitOfWork.SaveChanges();
            }
        }
        public IEnumerable<ClientFundingApprovalModel> GetFundsforApprovalI()
        {
            var param = new object[] { };
            // Runs the procedure with an empty parameter array and copies the rows into a list, so
            // the query has finished before the caller enumerates the result.
            return this.ExecuteStoredProcedure<ClientFundingApprovalModel>("EXEC [JALRINEX_SP_GetClientFungingApprovalI] ", param).ToList();
        }
        #endregion Public Methods

        public int DeleteClientFunding(JALRINEX.Models.ClientFundDeleteModel clientFundDelete)
        {
            int returnVal = 0;
            try
            {
                RestoreContingentModel restoreContingentModel = new RestoreContingentModel();
                using (IUnitOfWork transactionUnitOfWork = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
                {
                    using (IUnitOfWork unitOfWork = new UnitOfWork(this.Entities))
                    {
                        for (int i = 0; i < clientFundDelete.SelectedRecords.Count; i++)
                        {
                            int? clientfundId = clientFundDelete.SelectedRecords[i].Id;

                            // Only an active row with the selected Id is matched; an id that is
                            // unknown or already inactive is skipped without error.
                            var clientFunding = this.Entities.Set<ClientFunding>().Where(clnt => clnt.IsActive == true && clnt.Id == clientfundId).FirstOrDefault();
                            if (clientFunding != null)
                            {
                                // Soft delete: the row stays, and CreatedBy/CreatedOn are
                                // overwritten with the deleting user and the current time.
                                clientFunding.IsActive = false;
                                clientFunding.CreatedBy = clientFundDelete.UserId;
                                clientFunding.CreatedOn = System.DateTimeOffset.Now;

                                // Only a non-null, non-zero ContingentId is collected for the
                                // later restore.
                                if (clientFunding.ContingentId != null && (int)clientFunding.ContingentId != 0)
                                    restoreContingentModel.Ids.Add((int)clientFunding.ContingentId);

                                base.Update(clientFunding);
                            }
                        }
                        unitOfWork.SaveChanges();

                    }
                    transactionUnitOfWork.SaveChanges();
                }
                // This point is reached after the transaction scope is disposed, so the restore
                // below is not part of that serializable scope. When contingent ids were found,
                // its return value replaces the 1 set here.
                returnVal = 1;
                if (restoreContingentModel.Ids.Count > 0)
                {
                    restoreContingentModel.IsActive = true;
                    restoreContingentModel.WorkFlowRuleId = 28;
                    restoreContingentModel.CreatedBy = clientFundDelete.UserId;
                    returnVal = ContingentLiabilityRepository.RestoreContingentOnFundingDelete(restoreContingentModel);
                }
                return returnVal;
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by the restore call, is reported as -1.
                return -1;
            }
        }

        /// <summary>
        /// For each contingent id, marks the first active contingent-type funding linked to it as
        /// inactive. Nothing is changed when createdBy is not positive, yet the method still
        /// returns 1.
        /// </summary>
        public int DeleteContingentFundings(List<int> childContingentIds, int createdBy)
        {
            int returnVal = 0;
            try
            {
                using (IUnitOfWork transactionUnitOfWork = new TransactionScopeUnitOfWork(System.Transactions.IsolationLevel.Serializable))
                {

                    using (IUnitOfWork unitOfWork = new UnitOfWork(this.Entities))
                    {
                        foreach (int contingentId in childContingentIds)
                        {
                            var clientFunding = this.Entities.Set<ClientFunding>().Where(clnt => clnt.IsActive == true && clnt.IsContingentType == true && clnt.ContingentId != null && clnt.ContingentId == contingentId).FirstOrDefault();

                            if (clientFunding != null && createdBy > 0)
                            {
                                clientFunding.IsActive = false;
                                clientFunding.CreatedBy = createdBy;
                                clientFunding.CreatedOn = System.DateTimeOffset.Now;
                                base.Update(clientFunding);
                            }
                            // The context is saved once per id inside the loop, not once after it.
                            unitOfWork.SaveChanges();

                        }


                    }
                    transactionUnitOfWork.SaveChanges();
                    returnVal = 1;
                }
                return returnVal;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }
    }
}

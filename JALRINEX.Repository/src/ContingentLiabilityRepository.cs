/*
 * Reads and updates contingent liability records, which move between workflow queues by changing
 * their WorkFlowRuleId. In the workflow methods, each state change stamps the acting user and time
 * on the record through the inherited Update or Create, then logs a WorkFlowTransaction through
 * WorkFlowTransactionRepository, so CreatedBy holds whoever moved the record last. The bulk
 * methods run a per-record UnitOfWork on the shared context inside a serializable
 * TransactionScopeUnitOfWork, and call the outer SaveChanges only after every id has been handled.
 * Funding connects the two sides: UpdateContingetStatus splits an unfunded remainder into a child
 * record, and RestoreContingentOnFundingDelete walks up to two levels of such children to retire
 * them and their fundings.
 */
using JALRINEX.Models;
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Transactions;
using JALRINEX.Common;
using System.Configuration;
using System.Data.SqlClient;
using System.Data.Entity.SqlServer;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Create and Update come from EntityFrameworkRepository, keyed by int, and act on the
    /// inherited DbContext, which the constructor points at the same context as Entities.
    /// </summary>
    public class ContingentLiabilityRepository : EntityFrameworkRepository<ContingentLiability, int>, IContingentLiabilityRepository
    {
        /// <summary>
        /// This context is used by every query in this class and by each UnitOfWork created around
        /// a save. Changes made through the inherited Create and Update are therefore written by
        /// whichever unit of work wraps this same context.
        /// </summary>
        public DbContext Entities { get; set; }
        /// <summary>
        /// Logs one WorkFlowTransaction for each workflow step a record takes in this class.
        /// </summary>
        public IWorkFlowTransactionRepository WorkFlowTransactionRepository { get; set; }
        /// <summary>
        /// Used only by RestoreContingentOnFundingDelete, to retire the fundings tied to child
        /// records.
        /// </summary>
        public IClientFundingRepository ClientFundingRepository { get; set; }

        public ContingentLiabilityRepository(IWorkFlowTransactionRepository workFlowTransactionRepository, IClientFundingRepository clientFundingRepository)
        {
            // Each repository instance builds its own context and assigns it to both Entities and
            // the inherited DbContext. This lets the queries here and the base Create/Update work
            // on the same tracked entities.
            Entities = new JALRINEXEntities();
            DbContext = Entities;
            WorkFlowTransactionRepository = workFlowTransactionRepository;
            ClientFundingRepository = clientFundingRepository;
        }

        public int Save(ContingentLiability cont)
        {
            int isRecordExits = -1;
            using (IUnitOfWork uow = new UnitOfWork(Entities))
            {
                // An Id of 0 or less counts as a new record. The value returned after SaveChanges
                // is the record's Id, which for a created record is the key it holds after the
                // save.
                if (cont.Id > 0)
                {
                    Update(cont);
                }
                else
                {
                    Create(cont);
                }
                uow.SaveChanges();
                isRecordExits = cont.Id;
            }

            return isRecordExits;
        }

        /// <summary>
        /// id is the record being edited, or 0 for a new one. For an edit, that record is excluded,
        /// so saving it with its own number unchanged is not reported as a duplicate. Both sides
        /// are trimmed, so 'CL-1 ' and 'CL-1' count as the same number. Records without a control
        /// number never match, and inactive records are still compared.
        /// </summary>
        public bool IsControlNumberPresent(int id, string controlnumber)
        {
            bool exists = false;
            if (id == 0)
            {
                exists = Entities.Set<ContingentLiability>().Any(x => x.ControlNumber != null && x.ControlNumber.Trim() == controlnumber.Trim());
            }
            else
            {
                exists = Entities.Set<ContingentLiability>().Where(x => x.Id != id).Any(x => x.ControlNumber != null && x.ControlNumber.Trim() == controlnumber.Trim());
            }

            return exists;
        }


        public IEnumerable<BaseLookup> getLiabilityTypeLookUp()
        {
            // The query is returned unexecuted and runs against Entities when enumerated.
            // StringConvert maps to SQL STR, which right-aligns the number in a ten-character
            // field: Id 7 comes back as nine spaces and '7', and Trim reduces it to '7'. Only
            // active types are listed, sorted by trimmed name.
            var liabilitytypelookup = Entities.Set<LiabilityType>().Where(x => x.IsActive == true).Select(x => new BaseLookup() {
                text = x.LiabilityTypeName.Trim(),
                value = SqlFunctions.StringConvert((decimal?)(decimal)x.Id).Trim()
            }).OrderBy(x=>x.text);

            return liabilitytypelookup;

        }

        /// <summary>
        /// Moves each listed active record into the release-initiated queue. Flag must be exactly
        /// 'Release'; any other value returns an error before any transaction is opened.
        /// </summary>
        public ResponseModel BulkContingentLiabilityRelease(ContingentLiabilityApprovalModel cont)
        {
            try
            {
                ResponseModel response = null;
                if (cont.Flag != "Release")
                {
                    response = new ResponseModel() { Id = 0, Message = "Error On Contingent Liability Release", Status = 0 };
                    return response;
                }
                int workFlowRuleId = (int)StaticWorkFlows.ContingentLiabilityReleaseInitiated;
                // The applied rule is also written back onto the input model.
                cont.WorkFlowRuleId = workFlowRuleId;
                bool fail = false;
                // The serializable outer scope spans all ids. The inner unit of work saves each
                // record and its log entry as the loop reaches them. The outer SaveChanges runs
                // only once the loop has finished without returning.
                using (IUnitOfWork referenceTransactionUow = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
                {
                    using (IUnitOfWork uow = new UnitOfWork(Entities, true))
                    {
                        foreach (var contingentId in cont.ContingentLiabilities)
                        {
                            // Only active records qualify. An unknown or inactive id sets fail and
                            // the loop goes on with the remaining ids, so an overall error can
                            // come back after other ids were processed.
                            var existingContingetRecord = Entities.Set<ContingentLiability>().Where(i => i.Id == contingentId && i.IsActive == true).FirstOrDefault();
                            if (existingContingetRecord != null)
                            {
                                // Each workflow step overwrites CreatedBy with the acting user, so
                                // this check refuses the user who last moved the record. The
                                // method returns at the first such record, with its id, before the
                                // outer SaveChanges is reached.
                                if (existingContingetRecord.CreatedBy == cont.CreatedBy)
                                {
                                    response = new ResponseModel() { Id = contingentId, Message = "User Not Authorised For Contingent Liability Release", Status = 0 };
                                    return response;
                                }
                                existingContingetRecord.WorkFlowRuleId = workFlowRuleId;
                                // The acting user stamped here is the one the next step's check
                                // compares against.
                                existingContingetRecord.CreatedBy = cont.CreatedBy;
                                existingContingetRecord.CreatedOn = DateTimeOffset.Now;
                                Update(existingContingetRecord);
                                // Saving inside the loop writes each record on its own under the
                                // outer scope, not all at the end.
                                uow.SaveChanges();
                                WorkFlowTransactionRepository.Save(new WorkFlowTransaction()
                                {
                                    WorkFlowRuleId = workFlowRuleId,
                                    WorkFlowId = (int)WorkFlows.Contingent,
                                    WorkFlowForId = contingentId,
                                    WorkFlowDate = DateTimeOffset.Now,
                                    CreatedBy = cont.CreatedBy,
                                    CreatedOn = DateTimeOffset.Now
                                });
                                uow.SaveChanges();
                            }
                            else
                            {
                                fail = true;
                            }
                        }
                    }
                    referenceTransactionUow.SaveChanges();
                }
                // fail reflects only ids that were missing or inactive, since a user conflict has
                // already returned above.
                if (!fail)
                {
                    response = new ResponseModel() { Id = 0, Message = "Contingent Liability Release Initiated Successfully", Status = 1 };
                }
                else
                {
                    response = new ResponseModel() { Id = 0, Message = "Error On Contingent Liability Release", Status = 0 };
                }
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Follows the same flow as BulkContingentLiabilityRelease, but requires Flag 'Approve' and
        /// moves records to the release-approve rule. The same user check applies, so the approver
        /// must differ from whoever initiated the release.
        /// </summary>
        public ResponseModel BulkContingentLiabilityApprove(ContingentLiabilityApprovalModel cont)
        {
            try
            {
                ResponseModel response = null;
                if (cont.Flag != "Approve")
                {
                    response = new ResponseModel() { Id = 0, Message = "Error On Contingent Liability Approve", Status = 0 };
                    return response;
                }
                int workFlowRuleId = (int)StaticWorkFlows.ContingentLiabilityReleaseApprove;
                cont.WorkFlowRuleId = workFlowRuleId;
                bool fail = false;
                using (IUnitOfWork referenceTransactionUow = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
                {
                    using (IUnitOfWork uow = new UnitOfWork(Entities, true))
                    {
                        foreach (var contingentId in cont.ContingentLiabilities)
                        {
                            var existingContingetRecord = Entities.Set<ContingentLiability>().Where(i => i.Id == contingentId && i.IsActive == true).FirstOrDefault();
                            if (existingContingetRecord != null)
                            {
                                if (existingContingetRecord.CreatedBy == cont.CreatedBy)
                                {
                                    response = new ResponseModel() { Id = contingentId, Message = "User Not Authorised For Contingent Liability Approval", Status = 0 };
                                    return response;
                                }
                                existingContingetRecord.WorkFlowRuleId = workFlowRuleId;
                                existingContingetRecord.CreatedBy = cont.CreatedBy;
                                existingContingetRecord.CreatedOn = DateTimeOffset.Now;
                                Update(existingContingetRecord);
                                uow.SaveChanges();
                                WorkFlowTransactionRepository.Save(new WorkFlowTransaction()
                                {
                                    WorkFlowRuleId = workFlowRuleId,
                                    WorkFlowId = (int)WorkFlows.Contingent,
                                    WorkFlowForId = contingentId,
                                    WorkFlowDate = DateTimeOffset.Now,
                                    CreatedBy = cont.CreatedBy,
                                    CreatedOn = DateTimeOffset.Now
                                });
                                uow.SaveChanges();
                            }
                            else
                            {
                                fail = true;
                            }
                        }
                    }
                    referenceTransactionUow.SaveChanges();
                }
                if (!fail)
                {
                    response = new ResponseModel() { Id = 0, Message = "Contingent Liability Release Approved Successfully", Status = 1 };
                }
                else
                {
                    response = new ResponseModel() { Id = 0, Message = "Error On Contingent Liability Approval", Status = 0 };
                }
                return response;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike release and approve, this method checks neither Flag nor user. Deletion only sets
        /// the deleted rule, and the record keeps IsActive as it was. The first missing or inactive
        /// id stops the loop and returns an error carrying that id, before the outer SaveChanges.
        /// An empty id list reports success.
        /// </summary>
        public ResponseModel BulkContingentLiabilityDelete(ContingentLiabilityApprovalModel cont)
        {
            ResponseModel response = null;
            int workFlowRuleId = (int)StaticWorkFlows.ContingentLiabilityDeleted;
            using (IUnitOfWork referenceTransactionUow = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                using (IUnitOfWork uow = new UnitOfWork(Entities, true))
                {
                    foreach (var contingentId in cont.ContingentLiabilities)
                    {
                        var existingContingetRecord = Entities.Set<ContingentLiability>().Where(i => i.Id == contingentId && i.IsActive == true).FirstOrDefault();
                        if (existingContingetRecord != null)
                        {
                            existingContingetRecord.WorkFlowRuleId = workFlowRuleId;
                            existingContingetRecord.CreatedBy = cont.CreatedBy;
                            existingContingetRecord.CreatedOn = DateTimeOffset.Now;
                            Update(existingContingetRecord);
                            uow.SaveChanges();
                            WorkFlowTransactionRepository.Save(new WorkFlowTransaction()
                            {
                                WorkFlowRuleId = workFlowRuleId,
                                WorkFlowId = (int)WorkFlows.Contingent,
                                WorkFlowForId = contingentId,
                                WorkFlowDate = DateTimeOffset.Now,
                                CreatedBy = cont.CreatedBy,
                                CreatedOn = DateTimeOffset.Now
                            });
                            uow.SaveChanges();
                        }
                        else
                        {
                            response = new ResponseModel() { Id = contingentId, Message = "Error On Contingent Liability Deletion", Status = 0 };
                            return response;
                        }
                    }
                    // Reached only once every id has been handled.
                    response = new ResponseModel() { Id = 0, Message = "Contingent Liability Release Deleted Successfully", Status = 1 };
                }
                referenceTransactionUow.SaveChanges();
            }
            return response;
        }

        /// <summary>
        /// Returns null unless the maintenance record is active and the contingent is active,
        /// matches contingentId and belongs to that maintenance. A null ClientId or LiabilityAmount
        /// becomes 0 in the result.
        /// </summary>
        public ContingentFundingInitialiseModel getContingentByMaintenance(int maintenanceId,int contingentId)
        {
            ContingentFundingInitialiseModel fund = new ContingentFundingInitialiseModel();

            var maintenanceRecord = Entities.Set<ClientMaintenance>().Where(x => x.IsActive == true && x.Id== maintenanceId);

            var contingetRecord = Entities.Set<ContingentLiability>().Where(x => x.IsActive == true && x.MaintenanceId == maintenanceId && x.Id==contingentId);

            var joinedRecord = maintenanceRecord.Join(contingetRecord,
                                                                m => m.Id,
                                                                c => c.MaintenanceId,
                                                                (m, c) => new ContingentFundingInitialiseModel {
                                                                                                                    ClientId = (m.ClientId ?? 0),
                                                                                                                    ContingentId = c.Id,
                                                                                                                    MaintenanceId = m.Id,
                                                                                                                    SubloanSetupId = m.SubLoanSetupId,
                                                                                                                    LiabilityAmount = (c.LiabilityAmount ?? 0),
                                                                                                                    Notes = c.Notes
                                                                                                                });

            return joinedRecord.FirstOrDefault();
        }

        /// <summary>
        /// Runs when a funding is made from a contingent. Only contingent-type fundings with a
        /// positive ContingentId do anything. Any other funding returns false, and so does a
        /// ContingentId whose record is not active.
        /// </summary>
        public bool UpdateContingetStatus(ClientFundingModel fund)
        {
            try
            {
                bool updated = false;
                if (fund.IsContingentType)
                {
                    if ((fund.ContingentId ?? 0) > 0)
                    {
                        ContingentLiability existingContingetRecord = new ContingentLiability();
                        ContingentLiability newContingetRecord = new ContingentLiability();
                        using (IUnitOfWork uow = new UnitOfWork(Entities))
                        {
                            existingContingetRecord = Entities.Set<ContingentLiability>().Where(c => c.IsActive == true && c.Id == fund.ContingentId).FirstOrDefault();

                            if (existingContingetRecord == null)
                                return updated = false;
                            // The funded record leaves its queue as transferred, stamped with the
                            // funding's user.
                            existingContingetRecord.WorkFlowRuleId = (int)StaticWorkFlows.ContingentLiabilityTransfered;
                            existingContingetRecord.CreatedBy = fund.CreatedBy;
                            existingContingetRecord.CreatedOn = DateTimeOffset.Now;

                            /////Diff Between And New Record
                            if (fund.FundingAmount < fund.ContingentLiabilityAmount)
                            {
                                // A partial funding splits the unfunded remainder into a new child
                                // record. For example, a 100,000 liability funded with 60,000
                                // yields a 40,000 record whose ParentId is the funded one. The
                                // child goes back to the release-initiated queue with the parent's
                                // type, control number, fees and dates. Because the control number
                                // is copied, IsControlNumberPresent finds both records.
                                newContingetRecord.Id = 0;
                                newContingetRecord.MaintenanceId = existingContingetRecord.MaintenanceId;
                                newContingetRecord.WorkFlowRuleId = (int)StaticWorkFlows.ContingentLiabilityReleaseInitiated;
                                newContingetRecord.ParentId = fund.ContingentId;
                                newContingetRecord.LiabilityAmount = (fund.ContingentLiabilityAmount - fund.FundingAmount);
                                newContingetRecord.IsActive = true;
                                newContingetRecord.CreatedBy = fund.CreatedBy;
                                newContingetRecord.CreatedOn = DateTimeOffset.Now;

                                if(existingContingetRecord != null)
                                {
                                    newContingetRecord.LiabilityTypeId = existingContingetRecord.LiabilityTypeId;
                                    newContingetRecord.ControlNumber = existingContingetRecord.ControlNumber;
                                    newContingetRecord.Beneficiary = existingContingetRecord.Beneficiary;
                                    newContingetRecord.Collateral = existingContingetRecord.Collateral;
                                    newContingetRecord.TotalFee = existingContingetRecord.TotalFee;
                                    newContingetRecord.IssuanceFee = existingContingetRecord.IssuanceFee;
                                    newContingetRecord.IssuanceFeeMonths = existingContingetRecord.IssuanceFeeMonths;
                                    newContingetRecord.IssuanceFeePercent = existingContingetRecord.IssuanceFeePercent;
                                    newContingetRecord.DocumentationFee = existingContingetRecord.DocumentationFee;
                                    newContingetRecord.AmendmentFee = existingContingetRecord.AmendmentFee;
                                    newContingetRecord.IssueDate = existingContingetRecord.IssueDate;
                                    newContingetRecord.ExpirationDate = existingContingetRecord.ExpirationDate;
                                    // The note is prefixed so the child shows where it came from.
                                    newContingetRecord.Notes = "Partial Contingent Release Created From Client Funding  , " + existingContingetRecord.Notes;
                                }

                                Create(newContingetRecord);
                            }

                            Update(existingContingetRecord);
                            uow.SaveChanges();
                            // The log entry is recorded against the funded parent, not against the
                            // new child.
                            WorkFlowTransactionRepository.Save(new WorkFlowTransaction()
                            {
                                WorkFlowRuleId = (int)StaticWorkFlows.ContingentLiabilityTransfered,
                                WorkFlowId = (int)WorkFlows.Contingent,
                                WorkFlowForId = (fund.ContingentId ?? 0),
                                WorkFlowDate = DateTimeOffset.Now,
                                CreatedBy = fund.CreatedBy,
                                CreatedOn = DateTimeOffset.Now
                            }, true);
                        }
                        // Reported as true whenever the parent was found, whether or not a
                        // remainder record was created.
                        updated = true;
                    }
                }
                return updated;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reverses UpdateContingetStatus when a funding is deleted. Each listed record takes the
        /// rule, IsActive value and user from the model, and its partial-release children are
        /// retired. Returns 1 when every id was handled, including an empty list. Returns -1 at the
        /// first missing id, or when DeleteContingentFundings reports -1; in both cases it returns
        /// before the outer SaveChanges.
        /// </summary>
        public int RestoreContingentOnFundingDelete(RestoreContingentModel contingent)
        {
            int restored = 0;
            using (IUnitOfWork transactionUOW = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                using (IUnitOfWork uow = new UnitOfWork(Entities, true))
                {
                    foreach (var contingentId in contingent.Ids)
                    {
                        // Only active records qualify, so an id that is already inactive counts as
                        // missing.
                        var existingContingetRecord = Entities.Set<ContingentLiability>().Where(i => i.Id == contingentId && i.IsActive == true).FirstOrDefault();
                        if (existingContingetRecord != null)
                        {
                            existingContingetRecord.WorkFlowRuleId = contingent.WorkFlowRuleId;
                            existingContingetRecord.CreatedBy = contingent.CreatedBy;
                            existingContingetRecord.IsActive = contingent.IsActive;
                            existingContingetRecord.CreatedOn = DateTimeOffset.Now;
                            Update(existingContingetRecord);
                            // The parent is saved before its children are looked up. Only the
                            // first active child at each level is taken.
                            uow.SaveChanges();


                           ///First Level Child That Exist Because Of Partial Contingent Release From Funding
                            var firstlevelchildRecord = Entities.Set<ContingentLiability>().Where(i =>i.ParentId == contingentId && i.IsActive == true).FirstOrDefault();

                            // Collects the child ids whose fundings must be removed: the
                            // first-level child, plus the second-level one when found.
                            List<int> secondlevelidlist = new List<int>();

                            if (firstlevelchildRecord != null)
                            {
                                var firstlevelchildId = firstlevelchildRecord.Id;
                                secondlevelidlist.Add(firstlevelchildRecord.Id);

                                ///Second Level Child That Exist Because Of Partial Contingent Release From Funding
                                var secondlevelchildRecord = Entities.Set<ContingentLiability>()
                                .Where(i => i.ParentId == firstlevelchildId && i.IsActive == true).FirstOrDefault();

                                

                                // A second-level child arises, for example, when the remainder
                                // record was itself partly funded. It is marked inactive and given
                                // a prefixed note.
                                if (secondlevelchildRecord != null)
                                {
                                    secondlevelidlist.Add(secondlevelchildRecord.Id);
                                    secondlevelchildRecord.Notes = "Setting Second Leved Child Contingent Inactive when Bringing Contingent back to Queue on Contingent Funding Deletion , " + secondlevelchildRecord.Notes;
                                    secondlevelchildRecord.CreatedBy = contingent.CreatedBy;
                                    secondlevelchildRecord.IsActive = false;
                                    secondlevelchildRecord.CreatedOn = DateTimeOffset.Now;
                                    Update(secondlevelchildRecord);
                                }
                                // Fundings on the children are removed before the first-level
                                // child is marked inactive. A result of -1 returns at once,
                                // without reaching transactionUOW.SaveChanges.
                                int clientFundingContingentPresent = ClientFundingRepository.DeleteContingentFundings(secondlevelidlist,contingent.CreatedBy);
                                if(clientFundingContingentPresent == -1)
                                {
                                    return restored = -1;
                                }

                                /////////Update First Level Child
                                firstlevelchildRecord.Notes = "Setting Child Contingent Inactive when Bringing Contingent back to Queue on Contingent Funding Deletion , " + firstlevelchildRecord.Notes;
                                firstlevelchildRecord.CreatedBy = contingent.CreatedBy;
                                firstlevelchildRecord.IsActive = false;
                                firstlevelchildRecord.CreatedOn = DateTimeOffset.Now;
                                Update(firstlevelchildRecord);
                                
                            }
                            

                            // The log entry is written for the restored parent only; the retired
                            // children get no entry of their own.
                            WorkFlowTransactionRepository.Save(new WorkFlowTransaction()
                            {
                                WorkFlowRuleId = contingent.WorkFlowRuleId,
                                WorkFlowId = (int)WorkFlows.Contingent,
                                WorkFlowForId = contingentId,
                                WorkFlowDate = DateTimeOffset.Now,
                                CreatedBy = contingent.CreatedBy,
                                CreatedOn = DateTimeOffset.Now
                            });



                            uow.SaveChanges();
                        }
                        else
                        {
                            return restored = -1;
                        }
                    }
                }

                transactionUOW.SaveChanges();
                restored = 1;
            }
            return restored;
        }


        /// <summary>
        /// Applies the model's rule and user to all active records among ContingentIds, using one
        /// query and one SaveChanges, and logs an entry for each record. No user check is made
        /// here. keepContext is passed straight to the UnitOfWork.
        /// </summary>
        public bool ApproverContingentFunding(ContingentFundingApprovalModel apprvRec, bool keepContext = false)
        {
            try
            {
                bool fail = false;
                using (IUnitOfWork uow = new UnitOfWork(Entities, keepContext))
                {
                    // When no id matches, DefaultIfEmpty yields a single null element, which the
                    // loop skips, so SaveChanges still runs.
                    var contingencies = Entities.Set<ContingentLiability>().Where(i => apprvRec.ContingentIds.Contains(i.Id) && i.IsActive == true).DefaultIfEmpty();
                    if(contingencies!=null)
                    {
                        foreach (var item in contingencies)
                        {
                            if (item == null)
                                continue;
                            item.WorkFlowRuleId = apprvRec.WorkFlowRuleId;
                            item.CreatedBy = apprvRec.CreatedBy;
                            item.CreatedOn = DateTimeOffset.Now;
                            Update(item);
                            WorkFlowTransactionRepository.Save(new WorkFlowTransaction()
                            {
                                WorkFlowRuleId = apprvRec.WorkFlowRuleId,
                                WorkFlowId = (int)WorkFlows.Contingent,
                                WorkFlowForId = item.Id,
                                WorkFlowDate = DateTimeOffset.Now,
                                CreatedBy = apprvRec.CreatedBy,
                                CreatedOn = DateTimeOffset.Now
                            });
                        }
                    }
                    else
                    {
                        fail = false;
                    }
                    
                    uow.SaveChanges();
                    // The returned value is true whenever SaveChanges completes; failures surface
                    // as rethrown exceptions instead.
                    fail = true;
                }
                return fail;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Active contingent liabilities at the given workflow rule (the queue that rule stands
        /// for) with their client and the user who last stamped them, newest first.
        /// </summary>
        public IEnumerable<ContingentLiabilityQueueModel> getContingentQueueList(int workflowruleId)
        {
            // The inner joins drop contingents whose maintenance or client record is missing. The
            // grouped join on users keeps a record whose CreatedBy matches no user, leaving
            // CreatedByName null. AsNoTracking keeps these rows out of the context's change
            // tracking, and ToList runs the query before returning.
            return (from contingent in Entities.Set<ContingentLiability>().AsNoTracking()
                    join maintenance in Entities.Set<ClientMaintenance>().AsNoTracking() on contingent.MaintenanceId equals (int?)maintenance.Id
                    join client in Entities.Set<ClientDetail>().AsNoTracking() on maintenance.ClientId equals (int?)client.Id
                    join user in Entities.Set<User>().AsNoTracking() on contingent.CreatedBy equals (int?)user.Id into users
                    from user in users.DefaultIfEmpty()
                    where contingent.IsActive == true && contingent.WorkFlowRuleId == workflowruleId
                    orderby contingent.CreatedOn descending
                    select new ContingentLiabilityQueueModel
                    {
                        // Notestring and ViewDocuments are fixed display labels; Notestring is
                        // empty when the record has no notes.
                        Id = contingent.Id,
                        MaintenanceId = contingent.MaintenanceId,
                        ClientName = client.CompanyName,
                        Beneficiary = contingent.Beneficiary,
                        ControlNumber = contingent.ControlNumber,
                        IssueDate = contingent.IssueDate,
                        ExpirationDate = contingent.ExpirationDate,
                        LiabilityAmount = contingent.LiabilityAmount,
                        TotalFee = contingent.TotalFee,
                        CreatedBy = contingent.CreatedBy,
                        CreatedByName = user.Name,
                        Notes = contingent.Notes,
                        Notestring = contingent.Notes == null ? "" : "View Notes",
                        ViewDocuments = "View Documents"
                    }).ToList();
        }
    }
}

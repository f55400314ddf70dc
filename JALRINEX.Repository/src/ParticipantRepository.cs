/*
 * Reads and writes participant records through Entity Framework and shapes them into lookup lists,
 * list rows, status summaries and loan balances. One context created in the constructor is shared
 * with the base repository, so saves, generic stored-procedure calls and most LINQ queries go
 * through it; the two status methods open a short-lived context of their own for their stored
 * procedure. Some methods return deferred queries that run only when enumerated against that
 * shared context, while others call ToList to read rows at once. Several filters repeat the rule
 * that only active participants, active sub-loans and active, unarchived clients count.
 */
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Linq.Expressions;
using JALRINEX.Common.Constant;
using System.Data.Entity.SqlServer;
using System.Data.Entity.Core.Objects;

namespace JALRINEX.Repository
{
    public class ParticipantRepository : EntityFrameworkRepository<Participant, int>, IParticipantRepository
    {
        #region Properties
        /// <summary>
        /// Setting this later changes only the context used by this class's own queries;
        /// base.DbContext keeps the context assigned in the constructor.
        /// </summary>
        public System.Data.Entity.DbContext Entities
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        public ParticipantRepository()
        {
            // The same new context is handed to base.DbContext, so the base repository and this
            // class's queries are given one shared context.
            this.Entities = new JALRINEXEntities();
            base.DbContext = Entities;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Decides insert or update by Id: any positive Id is updated, zero or a negative Id is
        /// created. Both paths run under a UnitOfWork on the shared context and are committed by
        /// its SaveChanges, and the Id is read only after that save, so a new row reports the key
        /// written back on save.
        /// </summary>
        public int Save(Participant participant)
        {
            using (var uow = new UnitOfWork(this.Entities))
            {
                if (participant.Id > 0)
                {
                    base.Update(participant, true);
                }
                else
                {
                    this.Create(participant);
                }
                uow.SaveChanges();
                return participant.Id;
            }
        }

        public Participant GetParticipantById(int participantId)
        {
            // FirstOrDefault gives null when no participant has that id.
            return (Entities.Set<Participant>()).FirstOrDefault(participant => participant.Id.Equals(participantId));
        }

        public IEnumerable<BaseLookup> GetParticipantLookup()
        {
            // Only active participants appear. SqlFunctions.StringConvert pads the number to ten
            // characters in SQL, so Trim turns id 42 from '        42' into '42'. The query is
            // returned unexecuted and runs when the caller enumerates it.
            return Entities.Set<Participant>()
                .Where(x => x.IsActive == true)
                .Select(participant => new BaseLookup()
                    {
                        value = SqlFunctions.StringConvert((decimal)participant.Id).Trim(),
                        text = participant.ParticipantName
                    });
        }

        public IEnumerable<ParticipantListModel> GetParticipantSubLoan()
        {

            // The procedure is called with a one-element array whose only element is null.
            object[] param = new object[1];
            return ExecuteStoredProcedure<ParticipantListModel>("JALRINEX_SP_GetParticipantSubloanList", param).ToList();
        }

        /// <summary>
        /// Collects the loan types a client uses from two sources: the master loan type in
        /// MasterClientSetup and the sub-loan types in SubLoanSetup, where rows with SubLoanType 5
        /// are left out. Union drops entries equal in value, text and subloan, so a type found in
        /// both places appears once, and ToList runs the combined query at once.
        /// </summary>
        public IEnumerable<BaseLookup> GetParticipantbyClientSubloanLookup(int clientId)
        {
            var creditLine = (from clientSetup in Entities.Set<MasterClientSetup>()
                              join loanType in Entities.Set<LoanType>()
                              on clientSetup.MasterLoanType equals loanType.Id
                              select new { clientSetup, loanType }).Where(h => h.clientSetup.ClientId == clientId)
                             .Select(participant => new BaseLookup()
                             {
                                 value = SqlFunctions.StringConvert((decimal)participant.loanType.Id).Trim(),
                                 text = participant.loanType.Type,
                                 subloan = participant.loanType.SubLoanNumber
                             });
            var intheLoan = (from loanSetup in Entities.Set<SubLoanSetup>()
                             join loanType in Entities.Set<LoanType>()
                             on loanSetup.SubLoanType equals loanType.Id
                             select new { loanSetup, loanType })
                             .Where(h => h.loanSetup.ClientId == clientId && h.loanSetup.SubLoanType != 5)
                             .Select(participant => new BaseLookup()
                             {
                                 value = SqlFunctions.StringConvert((decimal)participant.loanType.Id).Trim(),
                                 text = participant.loanType.Type,
                                 subloan = participant.loanType.SubLoanNumber

                             });

            return creditLine.Union(intheLoan).ToList();

        }

        /// <summary>
        /// Reads the whole procedure result, then filters in memory. A loanType of 0 skips the
        /// loan-type filter and a clientType of 1 skips the client-type filter: loanType 3 with
        /// clientType 1 keeps only rows whose LoanTypeValue is 3, while loanType 0 with clientType
        /// 2 keeps only rows whose clientTypeId is 2.
        /// </summary>
        public IEnumerable<ParticipantListModel> GetFilteredParticipantSubLoan(int loanType, int clientType)
        {
            object[] param = new object[1];
            var participants = ExecuteStoredProcedure<ParticipantListModel>("JALRINEX_SP_GetParticipantSubloanList", param).ToList();

            if (loanType != 0)
            {
                participants = participants.Where(x => x.LoanTypeValue.Equals(loanType)).ToList();
            }

            if (clientType != 1)
            {
                participants = participants.Where(x => x.clientTypeId.Equals(clientType)).ToList();
            }

            return participants;
        }

        /// <summary>
        /// Builds one status block per sub-loan type from the procedure rows, for SubLoanType 1, 2,
        /// 3, 4, 6 and 7, taking the first row of each type. The procedure takes clientId first and
        /// participantId second.
        /// </summary>
        public ParticipantStatusSetupModel GetParticipantStatusforClient(int participantId, int clientId)
        {

            List<JALRINEX_SP_GetParticipantStatusforClient_Result> participantStatusList;
            // The local context is disposed when the method returns; ToList has already copied the
            // procedure rows, so every projection below runs in memory.
            using (var jalrinexEntities = new JALRINEXEntities())
            {
                participantStatusList = jalrinexEntities.JALRINEX_SP_GetParticipantStatusforClient(clientId, participantId).ToList();
                // Each block's NetOutstanding is FundsEmployed plus EstimatedFees. With no
                // SubLoanType 1 row the AR block is a model with null amounts rather than null,
                // while the other type blocks stay null when their type has no row. The combined
                // block sums every row of the first ParticipantId group: AR 1000 and 50 with
                // inventory 400 and 20 give 1400, 70 and 1470. ClientName is read through the
                // shared Entities context, and First throws InvalidOperationException when the
                // client id has no active, unarchived record, so nothing is returned then.
                var participantStatus = new ParticipantStatusSetupModel()
                {
                    ParticipantStatusAR = participantStatusList.Where(x => x.SubLoanType == 1)
                    .Select(x =>
                    {
                        return new ParticipantStatusARModel()
                        {
                            FundsEmployed = x.FundsEmployed,
                            EstimatedFees = x.EstimatedFees,
                            NetOutstanding = x.FundsEmployed + x.EstimatedFees,
                        };
                    })
                    .FirstOrDefault() == null ? new ParticipantStatusARModel()
                    {
                        FundsEmployed = null,
                        EstimatedFees = null,
                        NetOutstanding = null,
                    } : participantStatusList.Where(x => x.SubLoanType == 1)
                    .Select(x =>
                    {
                        return new ParticipantStatusARModel()
                        {
                            FundsEmployed = x.FundsEmployed,
                            EstimatedFees = x.EstimatedFees,
                            NetOutstanding = x.FundsEmployed + x.EstimatedFees,
                        };
                    })
                    .FirstOrDefault(),
                    ParticipantStatusInventory = participantStatusList.Where(x => x.SubLoanType == 2)
                    .Select(x =>
                    {
                        return new ParticipantStatusInventoryModel()
                        {
                            FundsEmployed = x.FundsEmployed,
                            EstimatedFees = x.EstimatedFees,
                            NetOutstanding = x.FundsEmployed + x.EstimatedFees,
                           

                        };
                    }).FirstOrDefault(),
                    ParticipantStatusEquipment = participantStatusList.Where(x => x.SubLoanType == 3)
                    .Select(x =>
                    {
                        return new ParticipantStatusEquipmentModel()
                        {
                            FundsEmployed = x.FundsEmployed,
                            EstimatedFees = x.EstimatedFees,
                            NetOutstanding = x.FundsEmployed + x.EstimatedFees,
                        };
                    }).FirstOrDefault(),
                    ParticipantStatusRealEstate = participantStatusList.Where(x => x.SubLoanType == 4)
                    .Select(x =>
                    {
                        return new ParticipantStatusRealEstateModel()
                        {
                            FundsEmployed = x.FundsEmployed,
                            EstimatedFees = x.EstimatedFees,
                            NetOutstanding = x.FundsEmployed + x.EstimatedFees,
                        };
                    }).FirstOrDefault(),
                    ParticipantStatusOther = participantStatusList.Where(x => x.SubLoanType == 6)
                    .Select(x =>
                    {
                        return new ParticipantStatusOtherModel()
                        {
                            FundsEmployed = x.FundsEmployed,
                            EstimatedFees = x.EstimatedFees,
                            NetOutstanding = x.FundsEmployed + x.EstimatedFees,
                        };
                    }).FirstOrDefault(),
                    ParticipantStatusExports = participantStatusList.Where(x => x.SubLoanType == 7)
                    .Select(x =>
                    {
                        return new ParticipantStatusExportsModel()
                        {
                            FundsEmployed = x.FundsEmployed,
                            EstimatedFees = x.EstimatedFees,
                            NetOutstanding = x.FundsEmployed + x.EstimatedFees,
                        };
                    }).FirstOrDefault(),
                    ParticipantStatusCombined = participantStatusList.GroupBy(x => x.ParticipantId)
                        .Select(x => new ParticipantStatusCombinedModel()
                        {
                            FundsEmployed = x.Sum(y => y.FundsEmployed),
                            EstimatedFees = x.Sum(y => y.EstimatedFees),
                            NetOutstanding = x.Sum(y => y.FundsEmployed + y.EstimatedFees)
                        }).FirstOrDefault(),
                    ClientName = Entities.Set<ClientDetail>().Where(x => x.Id == clientId && x.IsActive == true && x.IsArchive==false).First().CompanyName
                };
                return participantStatus;
            }

        }
        /// <summary>
        /// Returns one status row per procedure row, with NetOutstanding as FundsEmployed plus
        /// EstimatedFees and both client id fields taken from ClientId, plus a combined total over
        /// the first ParticipantId group, which is null when the procedure returns no rows.
        /// </summary>
        public ParticipantStatusLiteModel GetParticipantStatus(int participantId)
        {

            using (var jalrinexEntities = new JALRINEXEntities())
            {
                // ToList copies the rows before the context is disposed, so both projections work
                // on the in-memory list.
                var participantStatusList = jalrinexEntities.JALRINEX_SP_GetParticipantStatus(participantId).ToList();
                return new ParticipantStatusLiteModel()
                {
                    ParticipantStatus = participantStatusList.Select(x => new ParticipantStatusModel()
                    {
                        FundsEmployed = x.FundsEmployed,
                        EstimatedFees = x.EstimatedFees,
                        NetOutstanding = x.FundsEmployed + x.EstimatedFees,
                        ClientId = (int)x.ClientId,
                        ClientName = (string)x.CompanyName,
                        Id = (int)x.ClientId

                    }).ToList(),

                    CombinedStatus = participantStatusList.GroupBy(x => x.ParticipantId)
                        .Select(x => new ParticipantStatusARModel()
                        {
                            FundsEmployed = x.Sum(y => y.FundsEmployed),
                            EstimatedFees = x.Sum(y => y.EstimatedFees),
                            NetOutstanding = x.Sum(y => y.FundsEmployed + y.EstimatedFees)
                        }).FirstOrDefault()
                };
            }

        }

        /// <summary>
        /// Checks for a name clash after trimming both the stored and the given name. An id of 0
        /// checks every participant; any other id leaves out that participant's own row, so keeping
        /// an unchanged name while editing is not reported as a clash.
        /// </summary>
        public bool IsParticipantNamePresent(int id, string name)
        {
            bool check = false;
            if (id == 0)
            {
                check = (Entities.Set<Participant>()).Any(x => x.ParticipantName.Trim().Equals(name.Trim()));
            }
            else
            {
                check = (Entities.Set<Participant>()).Where(x => x.Id != id)
                    .Any(x => x.ParticipantName.Trim().Equals(name.Trim()));
            }
            return check;
        }

        public IEnumerable<BaseLookup> GetParticipantListLookup()
        {
            // Active participants holding at least one active sub-loan in an active, unarchived
            // client. The joins give one row per qualifying sub-loan, and Distinct folds them, so
            // a participant with three such sub-loans appears once. The value is the trimmed id
            // string, as in GetParticipantLookup, and the query runs when enumerated.
            return (from participant in Entities.Set<Participant>()
                    .Where(x => x.IsActive == true)
                    join subloansetup in Entities.Set<SubLoanSetup>()
                    .Where(x => x.IsActive == true)
                    on participant.Id equals subloansetup.ParticipantId
                    select new { participant, subloansetup })
                 .Join(Entities.Set<ClientDetail>().Where(x => x.IsActive == true && x.IsArchive == false), h => h.subloansetup.ClientId, clientdetail => clientdetail.Id, (h, clientdetail) => new { h, clientdetail })
                 .Select(participant => new BaseLookup()
                 {
                     value = SqlFunctions.StringConvert((decimal)participant.h.participant.Id).Trim(),
                     text = participant.h.participant.ParticipantName
                 }).Distinct();

           
        }

        /// <summary>
        /// Sums each participant's active, unarchived transactions into fees plus client advances
        /// plus write-offs minus collected amounts, treating a null sum as 0: fees 10, advances
        /// 500, write-off 0 and collections 200 give 310. DefaultIfEmpty makes an empty transaction
        /// set yield one default element instead of no rows. The query is returned unexecuted.
        /// </summary>
        public IEnumerable<ParticipantLoanBalancesModel> GetParticipantLoanBalances()
        {
            // The ParticipantId > 0 test also drops transactions with no participant, since the
            // comparison is false for null.
            var transactions = Entities.Set<Transaction>().Where(x => x.IsActive == true && x.IsArchive == false && x.ParticipantId > 0);

            var resultSQL = transactions.GroupBy(trn => new { trn.ParticipantId }).Select(g2 =>
                                                      new ParticipantLoanBalancesModel()
                                                      {
                                                          ParticipantId = g2.Key.ParticipantId == null ? 0 : (int)g2.Key.ParticipantId,
                                                          ParticipantLoanBalance = (g2.Sum(y => y.Fees) ?? 0) + (g2.Sum(y => y.ClientAdvances) ?? 0) + (g2.Sum(y => y.WriteOff) ?? 0) - (g2.Sum(y => y.CollectedAmount) ?? 0)
                                                      }
               ).DefaultIfEmpty();

            return resultSQL;
        }

        /// <summary>
        /// Uses the same balance formula as GetParticipantLoanBalances but groups by participant
        /// and client together, so a participant in two clients gets two rows; a null client id
        /// becomes 0. Here ToList reads the result at once.
        /// </summary>
        public IEnumerable<ParticipantLoanBalancesModel> GetParticipantLoanBalanceforSubLoan()
        {
            var transactions = Entities.Set<Transaction>().Where(x => x.IsActive == true && x.IsArchive == false && x.ParticipantId > 0);

            var resultSQL = transactions.GroupBy(trn => new { trn.ParticipantId, trn.ClientId }).Select(g2 =>
                                                      new ParticipantLoanBalancesModel()
                                                      {
                                                          ParticipantId = g2.Key.ParticipantId == null ? 0 : (int)g2.Key.ParticipantId,
                                                          ClientId = g2.Key.ClientId == null ? 0 : (int)g2.Key.ClientId,
                                                          ParticipantLoanBalance = (g2.Sum(y => y.Fees) ?? 0) + (g2.Sum(y => y.ClientAdvances) ?? 0) + (g2.Sum(y => y.WriteOff) ?? 0) - (g2.Sum(y => y.CollectedAmount) ?? 0)
                                                      }
               ).DefaultIfEmpty().ToList();

            return resultSQL;
        }
        #endregion

        /// <summary>
        /// Every participant with its address and status, ordered by name; the query runs when the
        /// result is enumerated.
        /// </summary>
        public IEnumerable<ParticipantListModel> GetParticipantList()
        {
            // Status is computed in the query from IsActive, so it is always 'Active' or
            // 'InActive'; AsNoTracking keeps the read out of the context's change tracking.
            return Entities.Set<Participant>().AsNoTracking().OrderBy(x => x.ParticipantName).Select(x => new ParticipantListModel
            {
                Id = x.Id,
                ParticipantName = x.ParticipantName,
                ParticipantDBA = x.ParticipantDBA,
                ParticipantCode = x.ParticipantCode,
                Address = x.Address,
                City = x.City,
                State = x.State,
                Zip = x.Zip,
                Website = x.Website,
                IsActive = x.IsActive,
                Status = x.IsActive ? "Active" : "InActive"
            });
        }

        /// <summary>
        /// The active sub-loans this participant holds in active, unarchived clients, one row per
        /// sub-loan with the client and its loan type.
        /// </summary>
        public IEnumerable<ParticipantListModel> GetClientforParticipant(int participantId)
        {
            // The loan type is a left join: a sub-loan with no ParticipantLoanTypeId, or one
            // matching no LoanType, still appears, with LoanType null and LoanTypeValue 0.
            // participant.Id is cast to int? so it can be compared with the nullable foreign key,
            // and ToList runs the query before returning.
            return (from subLoan in Entities.Set<SubLoanSetup>().AsNoTracking()
                    join client in Entities.Set<ClientDetail>().AsNoTracking() on subLoan.ClientId equals client.Id
                    join participant in Entities.Set<Participant>().AsNoTracking() on subLoan.ParticipantId equals (int?)participant.Id
                    join loanType in Entities.Set<LoanType>().AsNoTracking() on subLoan.ParticipantLoanTypeId equals (int?)loanType.Id into loanTypes
                    from loanType in loanTypes.DefaultIfEmpty()
                    where subLoan.ParticipantId == participantId && subLoan.IsActive && client.IsActive && !client.IsArchive
                    orderby client.CompanyName
                    select new ParticipantListModel
                    {
                        Id = participant.Id,
                        ParticipantName = participant.ParticipantName,
                        ClientId = client.Id,
                        ClientName = client.CompanyName,
                        SubLoanSetupId = subLoan.Id,
                        SubLoanNo = subLoan.SubLoanNo,
                        ParticipantLoanNo = subLoan.ParticipantLoanNo,
                        LoanType = loanType.Type,
                        LoanTypeValue = subLoan.ParticipantLoanTypeId ?? 0
                    }).ToList();
        }

        /// <summary>
        /// Header of one participant's sub-loan: the participant, the client, the participated
        /// loan type and the sub-loan's numbers and dates; null when the sub-loan is not the
        /// participant's.
        /// </summary>
        public ParticipantInformationModel GetDetailById(int participantId, int subloanSetUpId)
        {
            // Both the sub-loan id and the participant id must match the same joined row. Because
            // the loan type is left-joined, a sub-loan without a participated loan type still
            // yields a header, with LoanType null.
            return (from subLoan in Entities.Set<SubLoanSetup>().AsNoTracking()
                    join participant in Entities.Set<Participant>().AsNoTracking() on subLoan.ParticipantId equals (int?)participant.Id
                    join client in Entities.Set<ClientDetail>().AsNoTracking() on subLoan.ClientId equals client.Id
                    join loanType in Entities.Set<LoanType>().AsNoTracking() on subLoan.ParticipantLoanTypeId equals (int?)loanType.Id into loanTypes
                    from loanType in loanTypes.DefaultIfEmpty()
                    where subLoan.Id == subloanSetUpId && participant.Id == participantId
                    select new ParticipantInformationModel
                    {
                        participantId = participant.Id,
                        ParticipantName = participant.ParticipantName,
                        ParticipantCode = participant.ParticipantCode,
                        ClientId = client.Id,
                        ClientName = client.CompanyName,
                        SubLoanSetupId = subLoan.Id,
                        SubLoanNo = subLoan.SubLoanNo,
                        ParticipantLoanNo = subLoan.ParticipantLoanNo,
                        LoanType = loanType.Type,
                        ContractDate = subLoan.ContractDate,
                        MaturityDate = subLoan.MaturityDate
                    }).FirstOrDefault();
        }

        /// <summary>
        /// The participant list read at once, for the report export.
        /// </summary>
        public IEnumerable<ParticipantListModel> GetParticipantListForExport()
        {
            // ToList runs the ordered query here, so the caller gets a list it can enumerate
            // repeatedly without going back to the database.
            return GetParticipantList().ToList();
        }
    }
}

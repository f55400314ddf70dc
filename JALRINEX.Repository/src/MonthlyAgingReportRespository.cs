/*
 * Report and note repositories over one Entity Framework context per repository instance: each
 * constructor creates a JALRINEXEntities context and also hands it to the base class as DbContext.
 * Most report reads build SqlParameter objects, run a stored procedure through the base
 * ExecuteStoredProcedure helper and call ToList, so rows are read before the method returns. The
 * notes-history and participant repositories instead query entity sets with LINQ. Notes are
 * written through a unit of work over the same context. Where a method catches an exception, it
 * rethrows it to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using System.Data.Entity;
using AutoMapper;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Serves the receivable aging and customer aging reports, each from a stored procedure that
    /// takes no parameters.
    /// </summary>
    public class MonthlyAgingReportRespository : EntityFrameworkRepository<Transaction, int>, IMonthlyAgingReportRepository
    {
        /// <summary>
        /// Holds the context made in the constructor; DbContext is assigned from it only once, so
        /// replacing Entities later would leave the base helpers on the old context.
        /// </summary>
        public DbContext Entities { get; set; }
        public MonthlyAgingReportRespository()
        {
            // Each repository creates its own JALRINEXEntities context. DbContext is set to that
            // same instance, so the base-class helpers and Entities share one context.
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        /// <summary>
        /// Runs the aging procedure with no arguments; ToList reads every row inside the try, so a
        /// database failure is raised here and then rethrown.
        /// </summary>
        public IEnumerable<MonthlyARAgingReportListModel> GetMonthlyARAgingReport()
        {


            try
            {
                var agingData = this.ExecuteStoredProcedure<MonthlyARAgingReportListModel>
                                ("EXEC [JALRINEX_SP_GetARAgingReport]").ToList();


                return agingData;

            }

            catch (Exception ex)
            {
                throw ex; ;
            }
        }
        /// <summary>
        /// Same pattern as the receivable aging read, but against the customer aging procedure and
        /// its own list model.
        /// </summary>
        public IEnumerable<MonthlyCustomerAgingReportListModel> GetMonthlyCustomerAgingReport()
        {
            try
            {
                var agingData = this.ExecuteStoredProcedure<MonthlyCustomerAgingReportListModel>
                                ("EXEC [JALRINEX_SP_GetCustomerAgingReport]").ToList();


                return agingData;

            }

            catch (Exception ex)
            {
                throw ex; ;
            }
        }
    }

    /// <summary>
    /// Serves the monthly general-ledger trial balance from one dated stored procedure.
    /// </summary>
    public class MonthlyGLTrialBalanceReportRepository : EntityFrameworkRepository<Transaction, int>, IMonthlyGLTrialBalanceReportRepository
    {
        public DbContext Entities { get; set; }
        public MonthlyGLTrialBalanceReportRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        public IEnumerable<MonthlyGLTrialBalanceReportListModel> GetMonthlyGLTrialBalanceReport()
        {
            try
            {
                // The procedure receives the current local time with its offset, not a bare date,
                // so the SQL side decides how that instant maps to a month.
                var Date1 = new SqlParameter("DATE", DateTimeOffset.Now);

                var parameters = new[] { Date1 };

                var GLTrialBalance = this.ExecuteStoredProcedure<MonthlyGLTrialBalanceReportListModel>
                               ("EXEC [JALRINEX_SP_GetMonthlyGLTrialBalance] @DATE", parameters).ToList();

                return GLTrialBalance;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }

    public class MonthlyLoanBalanceComparisonRepository : EntityFrameworkRepository<Transaction, int>, IMonthlyLoanBalanceComparisonRepository
    {
        public DbContext Entities { get; set; }
        public MonthlyLoanBalanceComparisonRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Runs the month-end loan balance comparison procedure with no parameters and returns the
        /// materialized rows.
        /// </summary>
        public IEnumerable<MonthlyLoanBalanceComparisonReviewModel> GetMonthlyLoanBalanceReviewReport()
        {

            try
            {


                var loanBalanceComparisonreviewData = this.ExecuteStoredProcedure<MonthlyLoanBalanceComparisonReviewModel>
                                ("EXEC [JALRINEX_SP_MonthEndLoanBalanceComparison]").ToList();


                return loanBalanceComparisonreviewData;

            }

            catch (Exception ex)
            {
                throw;
            }
        }
    }

    public class MonthlySalesReportRepository : EntityFrameworkRepository<Transaction, int>, IMonthlySalesReportRepository
    {
        public DbContext Entities { get; set; }
        public MonthlySalesReportRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        public IEnumerable<MonthlySalesReportListModel> GetMonthlySalesReport()
        {

            try
            {
                var Date1 = new SqlParameter("DATE", DateTimeOffset.Now);

                var parameters = new[] { Date1 };

                var loanBalanceComparisonreviewData = this.ExecuteStoredProcedure<MonthlySalesReportListModel>
                                ("EXEC [JALRINEX_SP_GetMonthlySalesReport] @DATE", parameters).ToList();


                return loanBalanceComparisonreviewData;

            }

            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    public class MonthlyVerificationReportRepository : EntityFrameworkRepository<VerifiedInvoiceUpdate, int>, IMonthlyVerificationReportRepository
    {
        public DbContext Entities { get; set; }
        public MonthlyVerificationReportRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        /// <summary>
        /// Reads the verification report as of the last day of the previous month, with fixed
        /// filter values.
        /// </summary>
        public IEnumerable<Models.BatchProcessing.MonthlyVerificationReportListModel> GetMonthlyVerificationReport()
        {
            try
            {
                DateTimeOffset today = DateTimeOffset.Now;
                // The month's first day at midnight, in today's offset, minus one day. Run on the
                // 15th or on the 1st, this gives the last day of the previous month, never today.
                DateTimeOffset lastDateOfMonth = new DateTimeOffset(today.Year, today.Month, 1, 0, 0, 0, today.Offset).AddDays(-1);
                var Date1 = new SqlParameter("AsofDate", lastDateOfMonth);

                // The search model only carries these three fixed filter values into the
                // parameters below; its other members are not read here.
                var GetMonthlyVerificationReportModel = new VerificationReportSearchModel { Status = -1, AccountExecutive = 0, BorrowingvsNonBorrowing = -1 };
                // TransactionId, SearchValue and Verified carry the Status, AccountExecutive and
                // BorrowingvsNonBorrowing values under the parameter names given as their first
                // arguments.
                var TransactionId = new SqlParameter("Status", GetMonthlyVerificationReportModel.Status);
                var SearchValue = new SqlParameter("AccountExecutive", GetMonthlyVerificationReportModel.AccountExecutive);
                var Verified = new SqlParameter("BorrowingvsNonBorrowing", GetMonthlyVerificationReportModel.BorrowingvsNonBorrowing);
                var parameters = new[] { Date1, TransactionId, SearchValue, Verified };

                // Placeholders bind to the SqlParameters by name, but EXEC hands them to the
                // procedure by position, so their order in this text must follow the procedure's
                // own parameter order.
                return this.ExecuteStoredProcedure<Models.BatchProcessing.MonthlyVerificationReportListModel>
                              ("EXEC [JALRINEX_SP_GetVerificationReport] @AsofDate,@Status,@AccountExecutive,@BorrowingvsNonBorrowing", parameters).ToList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }

    public class NOAReportRepository : EntityFrameworkRepository<Assignment, int>, INOAReportRepository
    {
        public DbContext Entities { get; set; }
        public NOAReportRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        /// <summary>
        /// Runs the notice report for one client, an optional customer, a type and a date range,
        /// all taken from the search model.
        /// </summary>
        public IEnumerable<NOAReportListModel> GetNOAReportList(NOAReportModel search)
        {
            // The customer id arrives as a string. Null or the literal text "null" becomes 0, and
            // "42" becomes 42. Any other non-numeric text makes Convert.ToInt32 throw a
            // FormatException.
            int customerId = search.CustomerId == null || search.CustomerId == "null" ?  0 : Convert.ToInt32(search.CustomerId);
            var ClientId = new SqlParameter("ClientId", search.ClientId);
            var CustomerId = new SqlParameter("CustomerId", customerId);
            var Type = new SqlParameter("Type", search.Type);
            var StartDate = new SqlParameter("StartDate", search.StartDate);
            var EndDate = new SqlParameter("EndDate", search.EndDate);
            var parameters = new[] { ClientId, CustomerId, Type, StartDate, EndDate };
            // The placeholder order here is the order the procedure receives its arguments in; the
            // array order does not matter.
            return this.ExecuteStoredProcedure<NOAReportListModel>("EXEC JALRINEX_SP_GetNOAReport @ClientId, @CustomerId, @Type, @StartDate, @EndDate", parameters).ToList();
        }
    }

    /// <summary>
    /// Stores note entries keyed by a type id and a type value, and reads them back joined to the
    /// user who created them.
    /// </summary>
    public class NotesHistoryRepository : EntityFrameworkRepository<NotesHistory, int>, INotesHistoryRepository
    {
        public DbContext Entities { get; set; }

        public NotesHistoryRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Inserts or updates one note and returns its key, widened to long.
        /// </summary>
        public long Save(NotesHistory notes)
        {
            long returnResult = 0;
            // The unit of work wraps the same Entities instance the base Create and Update work
            // on, so its SaveChanges commits those changes.
            using (IUnitOfWork uow = new UnitOfWork(Entities))
            {
                // A positive Id is treated as an existing row, and zero or a negative Id as a new
                // one. A new note therefore must not carry a made-up positive Id.
                if (notes.Id > 0)
                { this.Update(notes, true); }
                else
                {
                    this.Create(notes);
                }
                uow.SaveChanges();
                // Id is read only after SaveChanges, the point at which a store-generated key for
                // a new row would be filled in.
                returnResult = notes.Id;
            }
            return returnResult;
        }

        /// <summary>
        /// Returns the notes for one type id and type value, newest first, with the creator's name.
        /// </summary>
        public IEnumerable<NotesHistoryListModel> GetNotesHistoryList(int typeId, int typeValue)
        {
            var notesHistoryData = Entities.Set<NotesHistory>();
            // The inner join keeps only notes whose CreatedBy matches an active user. Notes by
            // inactive or unknown users are left out, not returned with a blank name.
            var usrData = Entities.Set<User>().Where(x => x.IsActive == true);

            // The result is not materialized here: the query runs each time the caller enumerates
            // it, so Entities must still be usable at that point.
            return (from s in notesHistoryData
                    join usr in usrData on s.CreatedBy equals usr.Id
                    where s.TypeId == typeId && s.TypeValue == typeValue
                    orderby s.CreatedOn descending
                    select new NotesHistoryListModel
                    {
                        Id = s.Id,
                        CreatedByName = usr.Name,
                        Notes = s.Notes,
                        CreatedOn = s.CreatedOn,
                    });

        }

        /// <summary>
        /// Lists the actions taken on one assignment, newest first. These are the notes stored
        /// under the assignment notes type with the assignment id as type value.
        /// </summary>
        public IEnumerable<ApproverActionsModel> GetAssignmentApproverActions(int AssignmentId)
        {
            int assignmentNotestype = (int)GlobalEnums.NotesType.Assignment;

            var notesHistoryData = Entities.Set<NotesHistory>();
            var userNames = Entities.Set<User>().Where(x => x.IsActive == true);

            // Same join and filtering as GetNotesHistoryList, but ToList runs the query before
            // returning. Each row's AssignmentId is simply the argument passed in.
            return (from i in notesHistoryData
                    join name in userNames on i.CreatedBy equals name.Id
                    where i.TypeId == assignmentNotestype && i.TypeValue == AssignmentId
                    orderby i.CreatedOn descending
                    select new ApproverActionsModel
                    {
                        Id = i.Id,
                        AssignmentId = AssignmentId,
                        ActionByName = name.Name,
                        ApproverNotes = i.Notes,
                        ActionDate = i.CreatedOn
                    }).ToList();
        }
    }

    /// <summary>
    /// Builds the open-discount report from three stored procedures sharing one set of filters.
    /// </summary>
    public class OpenDiscountRepository : EntityFrameworkRepository<Invoice, int>, IOpenDiscountRepository
    {
        public DbContext Entities { get; set; }
        public OpenDiscountRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        /// <summary>
        /// Returns one ResultModel whose Datas dictionary holds the client, customer and invoice
        /// lists, each read from its own procedure.
        /// </summary>
        public ResultModel GetOpenDiscountReport(OpenDiscountSearchModel model)
        {
            try
            {
                var returnResult = new ResultModel();
                // GetParameters is called once per procedure call, because a SqlParameter object
                // can sit in only one command's parameter collection at a time.
                var parameters1 = GetParameters(model);
                var clientList = this.ExecuteStoredProcedure<OpenDiscountReportListModel>
                               ("EXEC JALRINEX_SP_GetOpenDiscountClientListOnFilter @ClientId,@CustomerId,@AccountExecutive,@InvoiceNo,@Date", parameters1).ToList();
                var parameters = GetParameters(model);
                var CustomerList = this.ExecuteStoredProcedure<OpenDiscountReportListModel>
                               ("EXEC JALRINEX_SP_GetOpenDiscountCustomerListOnFilter @ClientId,@CustomerId,@AccountExecutive,@InvoiceNo,@Date", parameters).ToList();

                var parameters2 = GetParameters(model);
                var InvoiceList = this.ExecuteStoredProcedure<OpenDiscountReportListModel>
                               ("EXEC JALRINEX_SP_GetOpenDiscountInvoiceListOnFilter @ClientId,@CustomerId,@AccountExecutive,@InvoiceNo,@Date", parameters2).ToList();



                // Callers look the lists up by these exact keys. Dictionary.Add would throw on a
                // repeated key, so each name must stay distinct.
                returnResult.Datas = new Dictionary<string, IEnumerable<object>>();
                returnResult.Datas.Add("ClientList", clientList);
                returnResult.Datas.Add("CustomerList", CustomerList);
                returnResult.Datas.Add("InvoiceList", InvoiceList);
                return returnResult;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Turns the search model into the five parameters that every open-discount procedure text
        /// expects, named to match its @ placeholders.
        /// </summary>
        static object[] GetParameters(OpenDiscountSearchModel model)
        {
            try
            {
                // Any client id not above zero, such as -1, is sent as 0.
                var ClientId = new SqlParameter("ClientId", model.ClientId > 0 ? model.ClientId : 0);
                var CustomerId = new SqlParameter("CustomerId", model.CustomerId);
                var AccountExecutive = new SqlParameter("AccountExecutive", model.AccountExecutiveId);
                // A null invoice number is sent as an empty string rather than left without a
                // value.
                var InvoiceNo = new SqlParameter("InvoiceNo", model.InvoiceNo ?? "");
                // DBNull.Value sends SQL NULL; the DbType is set explicitly because no type can be
                // inferred from DBNull.
                var dateTimeParameter = new SqlParameter
                {
                    DbType = System.Data.DbType.DateTime,
                    IsNullable = true,
                    ParameterName = "Date",
                    Value = DBNull.Value
                };
                // With no as-of date, the typed NULL parameter is used; otherwise the date value
                // goes out under the same name.
                var Date = model.AsOfDate == null ? dateTimeParameter : new SqlParameter("Date", model.AsOfDate);

                return new object[] { ClientId, CustomerId, AccountExecutive, InvoiceNo, Date };
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads only the invoice list, with the same procedure and parameters as the third list in
        /// GetOpenDiscountReport.
        /// </summary>
        public IEnumerable<OpenDiscountReportListModel> GetInvoiceListOnFilter(OpenDiscountSearchModel model)
        {
            try
            {
                var parameters = GetParameters(model);
                var InvoiceList = this.ExecuteStoredProcedure<OpenDiscountReportListModel>
                               ("EXEC JALRINEX_SP_GetOpenDiscountInvoiceListOnFilter @ClientId,@CustomerId,@AccountExecutive,@InvoiceNo,@Date", parameters).ToList();

                return InvoiceList;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }

    /// <summary>
    /// Triggers the participant estimated fee calculation through a context function import.
    /// </summary>
    public class ParticipantEstimatedFeeRepository : EntityFrameworkRepository<ParticipantEstimatedFee, int>, IParticipantEstimatedFeeRepository
    {
        public DbContext Entities { get; set; }
        public ParticipantEstimatedFeeRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        /// <summary>
        /// Returns 1 whenever the import call completes without throwing; any failure is rethrown,
        /// so no other value is ever returned.
        /// </summary>
        public int UpdateParticipantEstimatedFee()
        {
            try
            {
                ((JALRINEXEntities)this.Entities).JALRINEX_Sp_InsertParticipantEstimatedFee(DateTime.Now.Date);
                return 1;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }

    /// <summary>
    /// Reads participant sub-loans and participant interest statements straight from entity sets.
    /// </summary>
    public class ParticipantListRepository : EntityFrameworkRepository<Participant, int>, IParticipantListRepository
    {
        public DbContext Entities { get; set; }

        public ParticipantListRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }
        /// <summary>
        /// Lookup items for the sub-loans of one participant and client. Only active, approved
        /// participation sub-loans that have a sub-loan number are included.
        /// </summary>
        public IEnumerable<BaseLookup> GetSubLoanforParticipant(int ParticipantId, int ClientId)
        {
            return Entities.Set<SubLoanSetup>().Where(x => x.IsActive == true)
                .Where(subLoan => subLoan.ParticipantId == ParticipantId && subLoan.ClientId == ClientId && subLoan.IsActive == true && subLoan.WorkFlowRuleId == (int)GlobalEnums.WorkFlowRule.SubLoanApproved && subLoan.SubLoanType == (int)GlobalEnums.SubLoanType.Participation && subLoan.SubLoanNo != null)
                .Select(subLoan => new BaseLookup
                {
                    value = System.Data.Entity.SqlServer.SqlFunctions.StringConvert((decimal)subLoan.Id).Trim(),
                    text = subLoan.SubLoanNo
                })
                .Distinct()
                .ToList();
        }
        /// <summary>
        /// Loads one participant's interest rows within StartDate and EndDate inclusive, maps them
        /// to list models and then adjusts them in memory.
        /// </summary>
        public IEnumerable<Models.ParticipantInterestStatementListModel> GetParticipantInterestStatementReport(Models.ParticipantInterestStatementSearchModel model)
        {
            var participantInterestStatement = Entities.Set<ParticipantInterestStatementReport>()
                                .Where(x => x.ParticipantId == model.ParticipantId && x.InterestDate >= model.StartDate && x.InterestDate <= model.EndDate).ToList();
            var mapper = new MapperConfiguration(x => x.CreateMap<ParticipantInterestStatementReport, Models.ParticipantInterestStatementListModel>()).CreateMapper();
            var returnRecord = mapper.Map<IEnumerable<ParticipantInterestStatementReport>, IEnumerable<Models.ParticipantInterestStatementListModel>>(participantInterestStatement);
            // With no rows, the empty mapped result is returned before Min, which would throw on
            // an empty sequence.
            if (!returnRecord.Any())
                return returnRecord;
            // Only the row with the lowest Id keeps cash balance, active balance and sub-loan
            // fields. Every other row has them reset to zero or an empty string.
            var sno = returnRecord.Min(x => x.Id);
            returnRecord.Where(x => x.Id != sno).ToList().ForEach(vi => { vi.CashBalance = default(decimal); vi.SubLoanId = string.Empty; vi.ActiveBalance = default(decimal); vi.SubLoanNo = string.Empty; });

            // Nulls are skipped, so Advances of 100, null and 50 sum to 150. The totals are taken
            // before the rows are overwritten below.
            var totalAdvances = returnRecord.Where(x => x.Advances.HasValue).Sum(x => x.Advances.GetValueOrDefault());
            var totalAdjustments = returnRecord.Where(x => x.Adjustments.HasValue).Sum(x => x.Adjustments.GetValueOrDefault());
            var totalCollections = returnRecord.Where(x => x.Collections.HasValue).Sum(x => x.Collections.GetValueOrDefault());
            var totalInterestAmount = returnRecord.Where(x => x.InterestAmount.HasValue).Sum(x => x.InterestAmount.GetValueOrDefault());

            // Every row's four amounts are replaced with the totals, so in the 100, null and 50
            // case each row shows 150. Select is lazy, so the assignments happen when the result
            // is enumerated.
            returnRecord = returnRecord.Select(vi => { vi.Advances = totalAdvances; return vi; })
                          .Select(vi => { vi.Adjustments = totalAdjustments; return vi; })
                          .Select(vi => { vi.Collections = totalCollections; return vi; })
                          .Select(vi => { vi.InterestAmount = totalInterestAmount; return vi; });
            return returnRecord;
        }

        /// <summary>
        /// The interest statement of one participant sub-loan for the month of StatementDate, the
        /// participant counterpart of ClientListRepository.GetClientInterestStatementList:
        /// participant and client header, the month's daily interest rows of that participant
        /// loan, then rates and totals from the month's summary (zero when there is none).
        /// </summary>
        public ParticipantInterestStatementModel GetParticipantInterestStatementList(ParticipantInterestStatementSearchModel interestsearch)
        {
            // StatementDate must be set; Value throws InvalidOperationException when it is null.
            var statementDate = interestsearch.StatementDate.Value;
            // If no participant matches, a bare model carrying only the requested ParticipantId is
            // used, so the header fields stay empty rather than failing.
            var details = (from participant in Entities.Set<Participant>().Where(x => x.Id == interestsearch.ParticipantId)
                           select new ParticipantInterestStatementModel
                           {
                               ParticipantId = participant.Id,
                               ParticipantName = participant.ParticipantName,
                               SelectedParticipantName = participant.ParticipantName,
                               Address = participant.Address,
                               City = participant.City,
                               State = participant.State,
                               Zip = participant.Zip
                           }).FirstOrDefault() ?? new ParticipantInterestStatementModel { ParticipantId = interestsearch.ParticipantId };
            details.ClientId = interestsearch.ClientId;
            details.StatementDate = statementDate;
            details.ParticipantInterestStatementSearch = interestsearch;
            // ClientName and ClientNo come from separate tables and are null when no row matches.
            details.ClientName = Entities.Set<ClientDetail>().Where(x => x.Id == interestsearch.ClientId).Select(x => x.CompanyName).FirstOrDefault();
            details.ClientNo = Entities.Set<MasterClientSetup>().Where(x => x.ClientId == interestsearch.ClientId).Select(x => x.ClientNo).FirstOrDefault();
            // The left join keeps a sub-loan that has no loan type or an unmatched one;
            // LoanTypeName is then null.
            var subLoan = (from loan in Entities.Set<SubLoanSetup>().Where(x => x.Id == interestsearch.SubLoanSetupId)
                           join loanType in Entities.Set<LoanType>() on loan.ParticipantLoanTypeId equals (int?)loanType.Id into loanTypes
                           from loanType in loanTypes.DefaultIfEmpty()
                           select new { loan.ParticipantLoanNo, loan.ParticipantLoanTypeId, LoanTypeName = loanType.Type }).FirstOrDefault();
            // Both the daily rows and the summary are matched on this loan number. It is null when
            // the sub-loan id finds nothing, and then LoanTypeId keeps its default.
            var loanNo = subLoan == null ? null : subLoan.ParticipantLoanNo;
            if (subLoan != null)
            {
                details.ParticipantNo = subLoan.ParticipantLoanNo;
                details.LoanTypeId = subLoan.ParticipantLoanTypeId ?? 0;
                details.LoanTypeName = subLoan.LoanTypeName;
            }

            // Rows are matched on the year and month of StatementDate. ToList runs the query
            // before the projection, so the date formatting with ToString runs in memory, not in
            // SQL.
            details.ParticipantInterestStatementList = Entities.Set<ParticipantInterestStatementReport>()
                .Where(x => x.ParticipantId == interestsearch.ParticipantId && x.ClientId == interestsearch.ClientId && x.ParticipantLoanNo == loanNo
                            && x.InterestDate.Value.Year == statementDate.Year && x.InterestDate.Value.Month == statementDate.Month)
                .OrderBy(x => x.InterestDate).ToList()
                .Select(x => new ParticipantInterestStatementListModel
                {
                    Id = x.Id,
                    ClientId = x.ClientId,
                    SubLoanSetupId = interestsearch.SubLoanSetupId,
                    InterestDate = x.InterestDate.HasValue ? x.InterestDate.Value.ToString("MM/dd/yyyy") : null,
                    Advances = x.Advances,
                    Collections = x.Collections,
                    Adjustments = x.Adjustments,
                    LoanBalance = x.LoanBalance,
                    InterestAmount = x.InterestAmount
                }).ToList();
            // Each total treats a null amount as zero and is 0 for an empty list.
            details.AdvancesTotal = details.ParticipantInterestStatementList.Sum(x => x.Advances.GetValueOrDefault());
            details.AdjustmentsTotal = details.ParticipantInterestStatementList.Sum(x => x.Adjustments.GetValueOrDefault());
            details.CollectionsTotal = details.ParticipantInterestStatementList.Sum(x => x.Collections.GetValueOrDefault());
            details.InterestAmountTotal = details.ParticipantInterestStatementList.Sum(x => x.InterestAmount.GetValueOrDefault());

            // Only the first summary row matching participant, client, loan number and month is
            // used.
            var summary = Entities.Set<ParticipantInterestStatementSummary>()
                .Where(x => x.ParticipantId == interestsearch.ParticipantId && x.ClientId == interestsearch.ClientId && x.ParticipantLoanNo == loanNo
                            && x.InterestDate.Value.Year == statementDate.Year && x.InterestDate.Value.Month == statementDate.Month).FirstOrDefault();
            if (summary != null)
            {
                details.InterestRate = summary.InterestRate.GetValueOrDefault();
                details.MinimumInterestRate = summary.MinimumInterest.GetValueOrDefault();
                details.CollectedFundsRate = summary.CollectedFundsRate.GetValueOrDefault();
                details.ClearanceDays = summary.ClearanceDays.GetValueOrDefault();
                details.InterestFee = summary.InterestFees.GetValueOrDefault();
                details.MinimumInterest = summary.TotalMinimumInterest.GetValueOrDefault();
                details.CollectedFundsInterest = summary.TotalCollectedFundsRate.GetValueOrDefault();
                // Total interest charged adds interest fee, minimum interest and collected-funds
                // interest; for example, 120 + 30 + 10 gives 160.
                details.TotalInterestCharged = details.InterestFee + details.MinimumInterest + details.CollectedFundsInterest;
            }
            return details;
        }
    }
}

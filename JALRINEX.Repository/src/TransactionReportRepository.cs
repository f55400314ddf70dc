/*
 * Runs the transaction report, export, summary and lookup stored procedures, and saves or reverses
 * Transaction entities. The three report-list methods build the same fifteen SqlParameters from a
 * TransactionFilterModel. They differ only in the row model they map to and, for the PDF export,
 * in the procedure they call. The footer reruns the list report and totals its columns in memory.
 * Writes go through a UnitOfWork built over the Entities context, and reversal calls a procedure
 * mapped on that context itself.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Repository for transaction reports, fee and sub-type lookups, and saving or reversing
    /// transactions, all on one JALRINEXEntities context per instance.
    /// </summary>
    public class TransactionReportRepository : EntityFrameworkRepository<Transaction, int>, ITransactionReportRepository
    {
        /// <summary>
        /// Assigning a different context after construction changes only the code that reads this
        /// property; the base DbContext keeps the instance it was given in the constructor.
        /// </summary>
        public DbContext Entities { get; set; }


        public TransactionReportRepository()
        {
            this.Entities = new JALRINEXEntities();
            // Handing the same instance to the base DbContext lets base-class calls such as
            // ExecuteStoredProcedure, Create and Update share one context with this class's own
            // queries and unit-of-work blocks.
            DbContext = Entities;
        }

        /// <summary>
        /// Maps each row of JALRINEX_SP_GetTransactionReport to a TransactionListModel; the
        /// caller's filter object is modified in place because AssignmentNo is rewritten before
        /// binding.
        /// </summary>
        public List<TransactionListModel> GetTransactionReportList(TransactionFilterModel reportFilter)
        {
            // The literal text "null" becomes an empty string, and a real null becomes "" at
            // parameter_9, so the procedure never receives a null AssignmentNo.
            reportFilter.AssignmentNo = (reportFilter.AssignmentNo == "null" ? "" : reportFilter.AssignmentNo);
            // A missing id is sent as 0 rather than DBNull, e.g. a null ClientId binds @ClientId =
            // 0; how 0 is treated as "no filter" is left to the procedure.
            var parameter_1 = new SqlParameter("ClientId", reportFilter.ClientId ?? 0);
            var parameter_2 = new SqlParameter("SubLoanSetupId", reportFilter.SubLoanSetupId ?? 0);
            var parameter_3 = new SqlParameter("TransactionTypeId", reportFilter.TransactionTypeId ?? 0);
            var parameter_4 = new SqlParameter("ParticipantId", reportFilter.ParticipantId ?? 0);
            var parameter_5 = new SqlParameter("IncludeParticipants", reportFilter.IncludeParticipants);
            var parameter_6 = new SqlParameter("FeeTypeId", reportFilter.FeeTypeId ?? 0);
            var parameter_7 = new SqlParameter("SubTypeId", reportFilter.SubTypeId ?? 0);
            var parameter_8 = new SqlParameter("IsArchive", reportFilter.IsArchive);
            var parameter_9 = reportFilter.AssignmentNo == null ? new SqlParameter("AssignmentNo", "")
                              : new SqlParameter("AssignmentNo", reportFilter.AssignmentNo);
            // Amounts and dates take the opposite rule: an absent value is bound as DBNull.Value.
            // For example, a filter with only ToAmount 500 sends AmountFrom NULL and AmountTo 500.
            var parameter_10 = !reportFilter.FromAmount.HasValue ? new SqlParameter("AmountFrom", DBNull.Value)
                              : new SqlParameter("AmountFrom", reportFilter.FromAmount);
            var parameter_11 = !reportFilter.ToAmount.HasValue ? new SqlParameter("AmountTo", DBNull.Value)
                              : new SqlParameter("AmountTo", reportFilter.ToAmount);
            var parameter_12 = !reportFilter.StartDate.HasValue ? new SqlParameter("StartDate", DBNull.Value)
                              : new SqlParameter("StartDate", reportFilter.StartDate);
            var parameter_13 = !reportFilter.EndDate.HasValue ? new SqlParameter("EndDate", DBNull.Value)
                              : new SqlParameter("EndDate", reportFilter.EndDate);
            // IsRecourse receives RecourseId, and GroupCode receives GroupCode, as they stand,
            // with no substitution for a missing value.
            var parameter_14 = new SqlParameter("IsRecourse", reportFilter.RecourseId); ;
            var parameter_15 = new SqlParameter("GroupCode", reportFilter.GroupCode); ;
            var parameters = new object[]
                {
                    parameter_1,  parameter_2, parameter_3, parameter_4 , parameter_5,  parameter_6, parameter_7, parameter_8, parameter_9, parameter_10,parameter_11, parameter_12 ,parameter_13, parameter_14 ,parameter_15
                };
            // The EXEC text passes values by position, so the placeholder order here must follow
            // the procedure's declared parameter order.
            return this.ExecuteStoredProcedure<TransactionListModel>("EXEC [JALRINEX_SP_GetTransactionReport] @ClientId,@SubLoanSetupId,@TransactionTypeId,@ParticipantId,@IncludeParticipants,@FeeTypeId,@SubTypeId,@IsArchive,@AssignmentNo,@AmountFrom,@AmountTo,@StartDate,@EndDate,@IsRecourse, @GroupCode", parameters).ToList();
        }


        /// <summary>
        /// Uses the same procedure and parameters as GetTransactionReportList but maps rows to
        /// TransactionExportModel, so a change to that procedure's result columns affects both
        /// methods.
        /// </summary>
        public List<TransactionExportModel> GetTransactionExportReportList(TransactionFilterModel reportFilter)
        {
            reportFilter.AssignmentNo = (reportFilter.AssignmentNo == "null" ? "" : reportFilter.AssignmentNo);
            var parameter_1 = new SqlParameter("ClientId", reportFilter.ClientId ?? 0);
            var parameter_2 = new SqlParameter("SubLoanSetupId", reportFilter.SubLoanSetupId ?? 0);
            var parameter_3 = new SqlParameter("TransactionTypeId", reportFilter.TransactionTypeId ?? 0);
            var parameter_4 = new SqlParameter("ParticipantId", reportFilter.ParticipantId ?? 0);
            var parameter_5 = new SqlParameter("IncludeParticipants", reportFilter.IncludeParticipants);
            var parameter_6 = new SqlParameter("FeeTypeId", reportFilter.FeeTypeId ?? 0);
            var parameter_7 = new SqlParameter("SubTypeId", reportFilter.SubTypeId ?? 0);
            var parameter_8 = new SqlParameter("IsArchive", reportFilter.IsArchive);
            var parameter_9 = reportFilter.AssignmentNo == null ? new SqlParameter("AssignmentNo", "")
                              : new SqlParameter("AssignmentNo", reportFilter.AssignmentNo);
            var parameter_10 = !reportFilter.FromAmount.HasValue ? new SqlParameter("AmountFrom", DBNull.Value)
                              : new SqlParameter("AmountFrom", reportFilter.FromAmount);
            var parameter_11 = !reportFilter.ToAmount.HasValue ? new SqlParameter("AmountTo", DBNull.Value)
                              : new SqlParameter("AmountTo", reportFilter.ToAmount);
            var parameter_12 = !reportFilter.StartDate.HasValue ? new SqlParameter("StartDate", DBNull.Value)
                              : new SqlParameter("StartDate", reportFilter.StartDate);
            var parameter_13 = !reportFilter.EndDate.HasValue ? new SqlParameter("EndDate", DBNull.Value)
                              : new SqlParameter("EndDate", reportFilter.EndDate);
            var parameter_14 = new SqlParameter("IsRecourse", reportFilter.RecourseId);
            var parameter_15 = new SqlParameter("GroupCode", reportFilter.GroupCode);
            var parameters = new object[]
                {
                    parameter_1,  parameter_2, parameter_3, parameter_4 , parameter_5,  parameter_6, parameter_7, parameter_8, parameter_9, parameter_10,parameter_11, parameter_12 ,parameter_13, parameter_14,parameter_15
                };
            return this.ExecuteStoredProcedure<TransactionExportModel>("EXEC [JALRINEX_SP_GetTransactionReport] @ClientId,@SubLoanSetupId,@TransactionTypeId,@ParticipantId,@IncludeParticipants,@FeeTypeId,@SubTypeId,@IsArchive,@AssignmentNo,@AmountFrom,@AmountTo,@StartDate,@EndDate,@IsRecourse,@GroupCode", parameters).ToList();
        }

        /// <summary>
        /// Binds parameters identical to the two methods above but calls
        /// JALRINEX_SP_GetTransactionExportReport, whose rows map to TransactionPDFExportModel.
        /// </summary>
        public List<TransactionPDFExportModel> GetTransactionPDFExportReportList(TransactionFilterModel reportFilter)
        {
            reportFilter.AssignmentNo = (reportFilter.AssignmentNo == "null" ? "" : reportFilter.AssignmentNo);
            var parameter_1 = new SqlParameter("ClientId", reportFilter.ClientId ?? 0);
            var parameter_2 = new SqlParameter("SubLoanSetupId", reportFilter.SubLoanSetupId ?? 0);
            var parameter_3 = new SqlParameter("TransactionTypeId", reportFilter.TransactionTypeId ?? 0);
            var parameter_4 = new SqlParameter("ParticipantId", reportFilter.ParticipantId ?? 0);
            var parameter_5 = new SqlParameter("IncludeParticipants", reportFilter.IncludeParticipants);
            var parameter_6 = new SqlParameter("FeeTypeId", reportFilter.FeeTypeId ?? 0);
            var parameter_7 = new SqlParameter("SubTypeId", reportFilter.SubTypeId ?? 0);
            var parameter_8 = new SqlParameter("IsArchive", reportFilter.IsArchive);
            var parameter_9 = reportFilter.AssignmentNo == null ? new SqlParameter("AssignmentNo", "")
                              : new SqlParameter("AssignmentNo", reportFilter.AssignmentNo);
            var parameter_10 = !reportFilter.FromAmount.HasValue ? new SqlParameter("AmountFrom", DBNull.Value)
                              : new SqlParameter("AmountFrom", reportFilter.FromAmount);
            var parameter_11 = !reportFilter.ToAmount.HasValue ? new SqlParameter("AmountTo", DBNull.Value)
                              : new SqlParameter("AmountTo", reportFilter.ToAmount);
            var parameter_12 = !reportFilter.StartDate.HasValue ? new SqlParameter("StartDate", DBNull.Value)
                              : new SqlParameter("StartDate", reportFilter.StartDate);
            var parameter_13 = !reportFilter.EndDate.HasValue ? new SqlParameter("EndDate", DBNull.Value)
                              : new SqlParameter("EndDate", reportFilter.EndDate);
            var parameter_14 = new SqlParameter("IsRecourse", reportFilter.RecourseId);
            var parameter_15 = new SqlParameter("GroupCode", reportFilter.GroupCode);
            var parameters = new object[]
                {
                    parameter_1,  parameter_2, parameter_3, parameter_4 , parameter_5,  parameter_6, parameter_7, parameter_8, parameter_9, parameter_10,parameter_11, parameter_12 ,parameter_13, parameter_14,parameter_15
                };
            return this.ExecuteStoredProcedure<TransactionPDFExportModel>("EXEC [JALRINEX_SP_GetTransactionExportReport ] @ClientId,@SubLoanSetupId,@TransactionTypeId,@ParticipantId,@IncludeParticipants,@FeeTypeId,@SubTypeId,@IsArchive,@AssignmentNo,@AmountFrom,@AmountTo,@StartDate,@EndDate,@IsRecourse,@GroupCode", parameters).ToList();
        }

        /// <summary>
        /// Totals six columns of the list report by running the whole list procedure again, so the
        /// sums cover exactly the rows GetTransactionReportList returns for the same filter.
        /// </summary>
        public TransactionReportFooterModel GetTransactionReportFooter(TransactionFilterModel reportFilter)    
        {
            var list = this.GetTransactionReportList(reportFilter);
            // Each Sum walks the in-memory list; an empty list gives 0 for every total, and two
            // rows with Fees 10 and 5 give Fees_Sum 15.
            var footer = new TransactionReportFooterModel
            {
                CollateralAmount_Sum = list.Select(x => x.CollateralAmount).Sum(),
                Discount_Sum = list.Select(x => x.Discount).Sum(),
                Fees_Sum = list.Select(x => x.Fees).Sum(),
                CollectedAmount_Sum = list.Select(x => x.CollectedAmount).Sum(),
                ClientAdvances_Sum = list.Select(x => x.ClientAdvances).Sum(),
                WriteOff_Sum = list.Select(x => x.WriteOff).Sum(),
            };
            return footer;
        }

        /// <summary>
        /// Runs two lookup procedures with the same TypeId and returns their rows in Lookups under
        /// the keys "FeeType" and "SubType".
        /// </summary>
        public ResultModel GetTransactionFeeandSubType(int typeId)
        {
            var dataModel = new ResultModel();
            var params1 = new SqlParameter("TypeId", typeId);
            var param1 = new[]
                {
                    params1
                };
            var FeeType = this.ExecuteStoredProcedure<BaseLookup>("EXEC [JALRINEX_SP_GetFeeTypeList] @TypeId", param1).ToList();
            // A separate SqlParameter is built for the second procedure, since an ADO.NET
            // SqlParameter already added to one command's collection cannot be added to another.
            var params2 = new SqlParameter("TypeId", typeId);
            var param2 = new[]
                {
                    params2
                };
            var SubType = this.ExecuteStoredProcedure<BaseLookup>("EXEC [JALRINEX_SP_GetSubTypeList] @TypeId", param2).ToList();
            dataModel.Lookups.Add("FeeType", FeeType);
            dataModel.Lookups.Add("SubType", SubType);

            return dataModel;
        }

        /// <summary>
        /// Inserts when Id is 0 or less and updates otherwise; either path is committed by the
        /// single SaveChanges in the block.
        /// </summary>
        public int Save(Transaction tr, bool keepcontext = false)
        {
            using (IUnitOfWork uow = new UnitOfWork(this.Entities, keepcontext))
            {
                if (tr.Id > 0)
                {
                    this.Update(tr, true);
                }
                else
                {
                    this.Create(tr);
                }

                uow.SaveChanges();
            }

            // Read after SaveChanges, so a key filled in during the save is what the caller gets
            // back; on update it is the Id that was passed in.
            return tr.Id;
        }

        /// <summary>
        /// Every item goes through Create whatever its Id, and the whole batch is committed by one
        /// SaveChanges call after the loop.
        /// </summary>
        public void Save(IEnumerable<Transaction> model)
        {
            using (IUnitOfWork uow = new UnitOfWork(this.Entities))
            {
                foreach (var _m in model)
                {
                    this.Create(_m);
                }
                uow.SaveChanges();
            }
        }

        /// <summary>
        /// Returns the first string row produced by the reversal procedure, or "Error Occurred "
        /// when the procedure yields no rows.
        /// </summary>
        public string ReverseTransaction(TransactionReversalModel data)
        {
            string mess = "";
            using (IUnitOfWork uow = new UnitOfWork(this.Entities, true))
            {
                // Output parameter named "message", passed to the function import as its last
                // argument.
                var Param = new System.Data.Entity.Core.Objects.ObjectParameter("message", typeof(String));
                // The cast requires Entities to be a JALRINEXEntities, which the constructor
                // guarantees unless the property is reassigned.
                var results = (this.Entities as JALRINEXEntities).JALRINEX_SP_ReverseTransaction((int?)data.TransactionId, (int?)data.ModifiedBy, data.ReversalNotes, Param);
                // ToList materializes the procedure's rows while the unit of work is still open.
                var list = results.ToList();
                // Only the first row is used; any further rows are ignored.
                mess = list.Count == 0 ? "Error Occurred " : list[0];
            }
            return mess;
        }

        /// <summary>
        /// Binds the ids directly, without the ?? 0 substitution used by the transaction report;
        /// only the dates become DBNull when absent.
        /// </summary>
        public List<TransactionSummaryListModel> GetTransactionSummaryReport(TransactionSummarySearchModel reportFilter)
        {
            try
            {
                var parameter_1 = new SqlParameter("ClientId", reportFilter.ClientId);
                var parameter_2 = new SqlParameter("ParticipantId", reportFilter.ParticipantId);
                var parameter_3 = new SqlParameter("SubLoanSetupId", reportFilter.SubLoanSetupId);
                var parameter_4 = new SqlParameter("IncludeParticipants", reportFilter.IncludeParticipants);
                var parameter_5 = !reportFilter.StartDate.HasValue ? new SqlParameter("StartDate", DBNull.Value)
                              : new SqlParameter("StartDate", reportFilter.StartDate);
                var parameter_6 = !reportFilter.EndDate.HasValue ? new SqlParameter("EndDate", DBNull.Value)
                              : new SqlParameter("EndDate", reportFilter.EndDate);
                var parameter_7 = new SqlParameter("SubLoanType", reportFilter.SubLoanType);
                var parameter_8 = new SqlParameter("IsRecourse", reportFilter.RecourseId);
                var parameter_9 = new SqlParameter("GroupCode", reportFilter.GroupCode);
                var parameters = new object[]
                {
                    parameter_1, parameter_2, parameter_3, parameter_4 , parameter_5, parameter_6, parameter_7 , parameter_8, parameter_9
                };
                // The nine placeholders follow the procedure's positional order, so adding a
                // filter means updating both this text and the parameters array.
                return this.ExecuteStoredProcedure<TransactionSummaryListModel>("EXEC [JALRINEX_SP_GetTransactionSummary] @ClientId,@ParticipantId,@SubLoanSetupId,@IncludeParticipants,@StartDate,@EndDate,@SubLoanType,@IsRecourse, @GroupCode", parameters).ToList();
            }
            catch (Exception)
            {
                // Rethrows the same exception unchanged, so callers see exactly what the procedure
                // call raised.
                throw;
            }
        }

        /// <summary>
        /// Runs JALRINEX_SP_GetClientDetailsTransaction once and splits its rows into two named
        /// result sets by IsParent.
        /// </summary>
        public ResultModel GetClientTransactionSummaryReport(ClientTransactionSummarySearchModel reportFilter)
        {
            try
            {
                var parameter_1 = new SqlParameter("ClientId", reportFilter.ClientId);
                var parameter_2 = new SqlParameter("ParticipantId", reportFilter.ParticipantId);
                var parameter_3 = new SqlParameter("SubLoanSetupId", reportFilter.SubLoanSetupId);
                var parameter_4 = new SqlParameter("IncludeParticipants", reportFilter.IncludeParticipants);
                var parameter_5 = !reportFilter.StartDate.HasValue ? new SqlParameter("StartDate", DBNull.Value)
                              : new SqlParameter("StartDate", reportFilter.StartDate);
                var parameter_6 = !reportFilter.EndDate.HasValue ? new SqlParameter("EndDate", DBNull.Value)
                              : new SqlParameter("EndDate", reportFilter.EndDate);
                var parameter_7 = new SqlParameter("SubLoanType", reportFilter.SubLoanType);
                var parameter_8 = new SqlParameter("IsRecourse", reportFilter.RecourseId);
                var parameter_9 = new SqlParameter("GroupCode", reportFilter.GroupCode);
                // The three month-end values follow the date rule: absent ones become
                // DBNull.Value.
                var parameter_10 = !reportFilter.MonthEnd.HasValue ? new SqlParameter("MonthEnd", DBNull.Value)
                              : new SqlParameter("MonthEnd", reportFilter.MonthEnd);
                var parameter_11 = !reportFilter.MonthEndRange.HasValue ? new SqlParameter("MonthEndRange", DBNull.Value)
                              : new SqlParameter("MonthEndRange", reportFilter.MonthEndRange);
                var parameter_12 = !reportFilter.MonthEndTo.HasValue ? new SqlParameter("MonthEndTo", DBNull.Value)
                              : new SqlParameter("MonthEndTo", reportFilter.MonthEndTo);
                var parameters = new object[]
                {
                    parameter_1, parameter_2, parameter_3, parameter_4 , parameter_5, parameter_6, parameter_7 , parameter_8, parameter_9, parameter_10, parameter_11
                    , parameter_12
                };

                var dataSource = this.ExecuteStoredProcedure<ClientTransactionSummaryListModel>("EXEC [JALRINEX_SP_GetClientDetailsTransaction] @ClientId,@ParticipantId,@SubLoanSetupId,@IncludeParticipants,@StartDate,@EndDate,@SubLoanType,@IsRecourse, @GroupCode,@MonthEnd,@MonthEndRange,@MonthEndTo", parameters).ToList();

                // Datas gets a new Dictionary here, which the two Add calls below fill under fixed
                // keys.
                ResultModel dataModel = new ResultModel    
                {
                    Datas = new Dictionary<string, IEnumerable<object>>(),
                };
                // Where over the already materialized list is deferred, so every enumeration
                // refilters the in-memory rows without querying again. A row with IsParent true
                // lands only in TransactionSummaryList, and every other row lands only in
                // ClientTransactionSummaryList.
                dataModel.Datas.Add("TransactionSummaryList", dataSource.Where(item => item.IsParent));
                dataModel.Datas.Add("ClientTransactionSummaryList", dataSource.Where(item => !item.IsParent));

                return dataModel;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

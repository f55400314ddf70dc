/*
 * Runs the cash transaction summary stored procedure for a search model and returns its rows as
 * list models. The method turns each search field into a SqlParameter, mapping absent values to
 * DBNull or 0, and executes the procedure through the base repository's ExecuteStoredProcedure.
 * The Invoice type argument on the base class is not used by this method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Entity;
using JALRINEX.Models;
using System.Collections;

namespace JALRINEX.Repository
{
    public class CashTransactionDetailRepository : EntityFrameworkRepository<JALRINEX.Models.Invoice, int>, ICashTransactionDetailRepository
    {

        public DbContext Entities { get; set; }

        public CashTransactionDetailRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public IEnumerable<CashTransactionListModel> getCashTransactionSummary(CashTransactionSearchModel CashTransactionSearch)
        {
            try
            {
                // Date, ClientId and AccountExecutive are passed as given, with no null handling.
                SqlParameter PDate = new SqlParameter("DATE", CashTransactionSearch.Date);
                SqlParameter PClientId = new SqlParameter("ClientId", CashTransactionSearch.ClientId);
                // "null" and "" become 0 rather than DBNull. A null string also gives 0, because
                // Convert.ToInt32 on a null string returns 0; "42" gives 42.
                SqlParameter PCustomerId = new SqlParameter("CustomerId", (CashTransactionSearch.CustomerId == "null" || CashTransactionSearch.CustomerId == "" ? 0 : Convert.ToInt32(CashTransactionSearch.CustomerId)));
                SqlParameter PAccountExecutive = new SqlParameter("AccountExecutive", CashTransactionSearch.AccountExecutive);
                // CheckNo, InvoiceNo and PONo become DBNull only for null or the text "null"; an
                // empty string is sent as an empty string.
                SqlParameter PCheckNo = new SqlParameter("Checkno", (CashTransactionSearch.CheckNo == null || CashTransactionSearch.CheckNo == "null" ? Convert.DBNull : CashTransactionSearch.CheckNo));
                SqlParameter pinvoiceno = new SqlParameter("InvoiceNo", (CashTransactionSearch.InvoiceNo == null || CashTransactionSearch.InvoiceNo == "null" ? Convert.DBNull : CashTransactionSearch.InvoiceNo));

                // Dates and amounts are null-checked only and otherwise passed through unchanged.
                SqlParameter pStartdate = new SqlParameter("StartDate", (CashTransactionSearch.StartDate == null ? Convert.DBNull : CashTransactionSearch.StartDate));
                SqlParameter pEnddate = new SqlParameter("EndDate", (CashTransactionSearch.EndDate == null ? Convert.DBNull : CashTransactionSearch.EndDate));
                SqlParameter pFromAnt = new SqlParameter("AmountFrom", (CashTransactionSearch.FromAmount == null ? Convert.DBNull : CashTransactionSearch.FromAmount));
                SqlParameter pToAnt = new SqlParameter("AmountTo", (CashTransactionSearch.ToAmount == null ? Convert.DBNull : CashTransactionSearch.ToAmount));
                SqlParameter pPONo = new SqlParameter("PONumber", (CashTransactionSearch.PONo == null || CashTransactionSearch.PONo == "null" ? Convert.DBNull : CashTransactionSearch.PONo));

                // The order here must match the placeholder order in the EXEC statement below.
                object[] parameter = new object[] { PDate, PClientId, PCustomerId, PAccountExecutive, PCheckNo, pinvoiceno, pStartdate, pEnddate, pFromAnt, pToAnt, pPONo };

                var list = ExecuteStoredProcedure<CashTransactionListModel>("EXEC[JALRINEX_SP_GetCashTransactionSummary] @date,@ClientId,@CustomerId,@AccountExecutive,@Checkno,@InvoiceNo,@StartDate,@EndDate,@AmountFrom,@AmountTo,@PONumber", parameter).ToList();

                return list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

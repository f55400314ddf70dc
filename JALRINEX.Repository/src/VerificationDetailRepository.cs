/*
 * Runs three stored procedures (detail, export and invoice total) over the same verification
 * search filters and returns their rows as VerificationDetailListModel. Each method builds a new
 * set of seven named SqlParameters from the search model and passes them with an EXEC command to
 * the base ExecuteStoredProcedure. The three methods differ only in the procedure name.
 */
namespace JALRINEX.Repository
{
    #region Namespaces

    using JALRINEX.Models;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.SqlClient;

    #endregion

    public class VerificationDetailRepository : EntityFrameworkRepository<Invoice, int>, IVerificationDetailRepository
    {
        #region Properties
        /// <summary>
        /// Created in the constructor and also assigned to base.DbContext, so
        /// ExecuteStoredProcedure runs on this same context.
        /// </summary>
        public DbContext Entities { get; set; }
        #endregion

        #region Constructor
        public VerificationDetailRepository()
        {
            Entities = new JALRINEXEntities();
            base.DbContext = Entities;
        }

        #endregion

        #region Index

        /// <summary>
        /// The @ names in the EXEC text bind to the SqlParameters by name, so each parameter's name
        /// must match its placeholder exactly.
        /// </summary>
        public IEnumerable<VerificationDetailListModel> GetVerificationDetailList(VerificationDetailSearchModel verificationDetailSearch)
        {
            var asOfDate = new SqlParameter("AsofDate", verificationDetailSearch.AsofDate);
            var clientId = new SqlParameter("ClientId", verificationDetailSearch.ClientId);
            // CustomerId arrives as a string: null or empty becomes 0, e.g. "" → 0 and "42" → 42,
            // and Convert.ToInt32 throws FormatException on non-numeric text.
            var customerId = new SqlParameter("CustomerId", string.IsNullOrEmpty(verificationDetailSearch.CustomerId) ? 0 : Convert.ToInt32(verificationDetailSearch.CustomerId));
            var accountExecutive = new SqlParameter("AccountExecutive", verificationDetailSearch.AccountExecutive);
            var status = new SqlParameter("Status", verificationDetailSearch.Status);
            var borrowingvsNonBorrowing = new SqlParameter("BorrowingvsNonBorrowing", verificationDetailSearch.BorrowingvsNonBorrowing);
            var verificationStatus = new SqlParameter("VerificationStatus", verificationDetailSearch.VerificationStatus);

            return ExecuteStoredProcedure<VerificationDetailListModel>("EXEC JALRINEX_SP_GetVerificationDetail @AsofDate,@ClientId,@CustomerId,@AccountExecutive,@Status,@BorrowingvsNonBorrowing,@VerificationStatus", asOfDate, clientId, customerId,
            accountExecutive, status, borrowingvsNonBorrowing, verificationStatus);
        }

        /// <summary>
        /// Builds its own parameter objects instead of sharing them, because a SqlParameter can
        /// belong to only one command's parameter collection at a time.
        /// </summary>
        public IEnumerable<VerificationDetailListModel> GetVerificationDetailExportList(VerificationDetailSearchModel verificationDetailSearch)
        {
            var asOfDate = new SqlParameter("AsofDate", verificationDetailSearch.AsofDate);
            var clientId = new SqlParameter("ClientId", verificationDetailSearch.ClientId);
            var customerId = new SqlParameter("CustomerId", string.IsNullOrEmpty(verificationDetailSearch.CustomerId) ? 0 : Convert.ToInt32(verificationDetailSearch.CustomerId));
            var accountExecutive = new SqlParameter("AccountExecutive", verificationDetailSearch.AccountExecutive);
            var status = new SqlParameter("Status", verificationDetailSearch.Status);
            var borrowingvsNonBorrowing = new SqlParameter("BorrowingvsNonBorrowing", verificationDetailSearch.BorrowingvsNonBorrowing);
            var verificationStatus = new SqlParameter("VerificationStatus", verificationDetailSearch.VerificationStatus);

            return ExecuteStoredProcedure<VerificationDetailListModel>("EXEC JALRINEX_SP_GetVerificationDetailExport @AsofDate,@ClientId,@CustomerId,@AccountExecutive,@Status,@BorrowingvsNonBorrowing,@VerificationStatus", asOfDate, clientId, customerId,
            accountExecutive, status, borrowingvsNonBorrowing,verificationStatus);
        }

        public IEnumerable<VerificationDetailListModel> GetVerificationTotalList(VerificationDetailSearchModel verificationDetailSearch)
        {
            var asOfDate = new SqlParameter("AsofDate", verificationDetailSearch.AsofDate);
            var clientId = new SqlParameter("ClientId", verificationDetailSearch.ClientId);
            // Same CustomerId rule as above: an empty string becomes 0 and other text must parse
            // as an int.
            var customerId = new SqlParameter("CustomerId", string.IsNullOrEmpty(verificationDetailSearch.CustomerId) ? 0 : Convert.ToInt32(verificationDetailSearch.CustomerId));
            var accountExecutive = new SqlParameter("AccountExecutive", verificationDetailSearch.AccountExecutive);
            var status = new SqlParameter("Status", verificationDetailSearch.Status);
            var borrowingvsNonBorrowing = new SqlParameter("BorrowingvsNonBorrowing", verificationDetailSearch.BorrowingvsNonBorrowing);
            var verificationStatus = new SqlParameter("VerificationStatus", verificationDetailSearch.VerificationStatus);



            // Takes the same filters and parameter order as the detail list, but calls the
            // invoice-total procedure.
            return ExecuteStoredProcedure<VerificationDetailListModel>("EXEC JALRINEX_SP_GetVerificationInvoiceTotal @AsofDate,@ClientId,@CustomerId,@AccountExecutive,@Status,@BorrowingvsNonBorrowing,@VerificationStatus", asOfDate, clientId, customerId,
            accountExecutive, status, borrowingvsNonBorrowing, verificationStatus);
        }

        #endregion
    }
}

/*
 * Passes the verification report search filters as named SqlParameters to one stored procedure and
 * returns its rows as VerificationReportListModel.
 */
namespace JALRINEX.Repository
{
    #region NameSpaces

    using JALRINEX.Models;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.SqlClient;
    #endregion

    public class VerificationReportRepository : EntityFrameworkRepository<VerifiedInvoiceUpdate, int>, IVerificationReportRepository
    {
        public DbContext Entities { get; set; }


        #region Constructor
        public VerificationReportRepository()
        {
            Entities = new JALRINEXEntities();
            base.DbContext = Entities;
        }

        #endregion

        #region Index
        /// <summary>
        /// Get verification report based on the search parameters
        /// </summary>
        /// <param name="verificationReportSearch"></param>
        /// <returns></returns>
        public IEnumerable<VerificationReportListModel> GetVerificationReportList(VerificationReportSearchModel verificationReportSearch)
        {
            // The parameters are created in a different order from the @ placeholders in the EXEC
            // text. This works because binding is by name, so a renamed parameter must also be
            // renamed in the command string.
            var asOfDate = new SqlParameter("AsofDate", verificationReportSearch.AsofDate);
            var status = new SqlParameter("Status", verificationReportSearch.Status);
            var accountExecutive = new SqlParameter("AccountExecutive", verificationReportSearch.AccountExecutive);
            var clientId = new SqlParameter("ClientId", verificationReportSearch.ClientId);
            var borrowingvsNonBorrowing = new SqlParameter("BorrowingvsNonBorrowing", verificationReportSearch.BorrowingvsNonBorrowing);
            // The placeholder order (AsofDate, Status, ClientId, AccountExecutive,
            // BorrowingvsNonBorrowing) is the positional order in which the procedure receives its
            // arguments.
            return ExecuteStoredProcedure<VerificationReportListModel>("EXEC JALRINEX_SP_GetVerificationReport @AsofDate,@Status,@ClientId,@AccountExecutive,@BorrowingvsNonBorrowing",
            asOfDate, status, clientId, accountExecutive,borrowingvsNonBorrowing);
        } 
        #endregion
    }
}

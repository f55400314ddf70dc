namespace JALRINEX.Common
{
    /// <summary>
    /// SQL text run through Database.SqlQuery.
    /// </summary>
    public static class JALRINEXQueryConstants
    {
        /// <summary>
        /// Rows for the final approval screen (FinalApprovalModel): clients that passed phase II
        /// (ClientDetail at WorkFlowRule.Phase3 = 3) and sub-loans waiting for approval
        /// (SubLoanSetup at WorkFlowRule.SubLoanPending = 8, not the master loan), both active.
        /// ClientType carries the MasterClientType descriptions "Master Client" and "Sub-loan", by
        /// which the caller groups the rows. EF formats the text with string.Format, so it holds no
        /// braces; the value the caller passes (@p0) is not needed by the query.
        /// </summary>
        public const string GetFinalApprovalListQuery =
            @"SELECT 0 AS ""Id"",
       cd.""Id"" AS ""ClientId"",
       COALESCE(mcs.""Id"", 0) AS ""ClientSetupId"",
       0 AS ""SubLoanSetupId"",
       cd.""CompanyName"" AS ""ClientName"",
       'Master Client' AS ""ClientType"",
       lt.""Type"" AS ""LoanType"",
       false AS ""IsSelect"",
       mcs.""ClientCreditLimit"" AS ""CreditLimit"",
       mcs.""AdvanceRate"" AS ""AdvanceRate"",
       COALESCE(cd.""ModifiedOn"", cd.""CreatedOn"") AS ""DateRequested"",
       'New Client' AS ""ApprovalType"",
       'Pending Final Approval' AS ""Status"",
       u.""Name"" AS ""AccountExecutive""
  FROM dbo.""ClientDetail"" cd
  LEFT JOIN dbo.""MasterClientSetup"" mcs ON mcs.""ClientId"" = cd.""Id""
  LEFT JOIN dbo.""LoanType"" lt ON lt.""Id"" = mcs.""MasterLoanType""
  LEFT JOIN dbo.""AccountExecutive"" ae ON ae.""Id"" = mcs.""AccExecutive""
  LEFT JOIN dbo.""User"" u ON u.""Id"" = ae.""UserId""
 WHERE cd.""WorkFlowRuleId"" = 3 AND cd.""IsActive"" AND NOT cd.""IsArchive""
UNION ALL
SELECT 0 AS ""Id"",
       cd.""Id"" AS ""ClientId"",
       COALESCE(mcs.""Id"", 0) AS ""ClientSetupId"",
       sl.""Id"" AS ""SubLoanSetupId"",
       cd.""CompanyName"" AS ""ClientName"",
       'Sub-loan' AS ""ClientType"",
       lt.""Type"" AS ""LoanType"",
       false AS ""IsSelect"",
       sl.""LineCreditLimit"" AS ""CreditLimit"",
       sl.""AdvanceRate"" AS ""AdvanceRate"",
       COALESCE(sl.""ModifiedOn"", sl.""CreatedOn"") AS ""DateRequested"",
       'New Sub-loan' AS ""ApprovalType"",
       'Pending Final Approval' AS ""Status"",
       u.""Name"" AS ""AccountExecutive""
  FROM dbo.""SubLoanSetup"" sl
  JOIN dbo.""ClientDetail"" cd ON cd.""Id"" = sl.""ClientId""
  LEFT JOIN dbo.""MasterClientSetup"" mcs ON mcs.""ClientId"" = cd.""Id""
  LEFT JOIN dbo.""LoanType"" lt ON lt.""Id"" = sl.""SubLoanType""
  LEFT JOIN dbo.""AccountExecutive"" ae ON ae.""Id"" = mcs.""AccExecutive""
  LEFT JOIN dbo.""User"" u ON u.""Id"" = ae.""UserId""
 WHERE sl.""WorkFlowRuleId"" = 8 AND sl.""IsActive"" AND NOT sl.""IsMasterLoan""
   AND cd.""IsActive"" AND NOT cd.""IsArchive""
 ORDER BY ""DateRequested"" DESC";
    }
}

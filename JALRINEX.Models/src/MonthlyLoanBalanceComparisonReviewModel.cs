/*
 * Comparison row for one client sub-loan at a month end. It holds the loan balance as reported by
 * five separate sources, side by side, all non-nullable.
 */
using System;

namespace JALRINEX.Models
{
    public class MonthlyLoanBalanceComparisonReviewModel
    {
        public string ClientName { get; set; }
        public DateTime MonthEnd { get; set; }
        public string SubLoan { get; set; }
        public decimal LoanBalanceAvailabilityReport { get; set; }
        public decimal LoanBalanceInterestStatement { get; set; }
        public decimal DashBoradLoanBalance { get; set; }
        public decimal LoanLedgerLoanBalance { get; set; }
        public decimal TransactionLoanBalance { get; set; }
    }
}

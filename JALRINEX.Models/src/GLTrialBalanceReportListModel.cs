/*
 * One trial balance line per account and date, with beginning balance, debit and credit amounts,
 * and ending balance, each nullable. Date is a non-nullable DateTime.
 */
using System;

namespace JALRINEX.Models
{
    public class GLTrialBalanceReportListModel
    {
        public DateTime Date { get; set; }

        public string AccountNumber { get; set; }
        public string AccountName { get; set; }
        public decimal? BeginningBalance { get; set; }
        public decimal? DebitAmount { get; set; }
        public decimal? CreditAmount { get; set; }
        public decimal? EndingBalance { get; set; }
    }
}

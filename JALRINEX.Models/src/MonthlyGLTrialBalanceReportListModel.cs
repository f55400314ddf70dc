/*
 * Monthly trial balance line per account and date. It carries only nullable debit and credit
 * amounts, with no beginning or ending balances.
 */
using System;

namespace JALRINEX.Models
{
   public class MonthlyGLTrialBalanceReportListModel
    {

        public DateTime Date { get; set; }

        public string AccountNumber { get; set; }
        public string AccountName { get; set; }
        public decimal? DebitAmount { get; set; }
        public decimal? CreditAmount { get; set; }
    }
}

/*
 * Entity row for one line of a client interest statement: client, sub loan type, number and setup
 * id, the interest date, advances, collections, adjustments, loan balance and interest amount. The
 * amounts are nullable, but IsMasterLoan is a required bool.
 */
namespace JALRINEX.Models
{
    using System;

    public class ClientInterestStatementReport: BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> ClientId { get; set; }
        public Nullable<int> SubLoanTypeId { get; set; }
        public string SubLoanNo { get; set; }
        public Nullable<int> SubLoanSetupId { get; set; }
        public Nullable<System.DateTimeOffset> InterestDate { get; set; }
        public Nullable<decimal> Advances { get; set; }
        public Nullable<decimal> Collections { get; set; }
        public Nullable<decimal> Adjustments { get; set; }
        public Nullable<decimal> LoanBalance { get; set; }
        public Nullable<decimal> InterestAmount { get; set; }
        public bool IsMasterLoan { get; set; }
    }
}

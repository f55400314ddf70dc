/*
 * Interest statement line for a participant loan on a date: advances, collections, adjustments,
 * loan balance and interest amount, plus a master-loan flag.
 */
using System;

namespace JALRINEX.Models
{
    public class ParticipantInterestStatementReport : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> ParticipantId { get; set; }
        public Nullable<int> ClientId { get; set; }
        public Nullable<int> ParticipantLoanTypeId { get; set; }
        public string ParticipantLoanNo { get; set; }
        public Nullable<System.DateTimeOffset> InterestDate { get; set; }
        public Nullable<decimal> Advances { get; set; }
        public Nullable<decimal> Collections { get; set; }
        public Nullable<decimal> Adjustments { get; set; }
        public Nullable<decimal> LoanBalance { get; set; }
        public Nullable<decimal> InterestAmount { get; set; }
        /// <summary>
        /// IsMasterLoan is a plain bool, so a row built without setting it reads as false.
        /// </summary>
        public bool IsMasterLoan { get; set; }
    }
}

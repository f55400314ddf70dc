/*
 * Describes the header and footer of a client interest statement: the client's address and loan
 * terms, then the period's totals and interest charges. All amounts are non-nullable decimals, so
 * an unset figure reads as 0 rather than null. The DisplayName labels supply the captions that a
 * view builds from metadata.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientInterestStatementHeaderFooterModel
    {
        [DisplayName("Type")]
        public string LoanTypeName { get; set; }
        /// <summary>
        /// StatementDate has no DisplayName, so a generated label falls back to the property name.
        /// It is the only nullable field in this class.
        /// </summary>
        public DateTimeOffset? StatementDate { get; set; }
        [DisplayName("Interest Rate")]
        public decimal InterestRate { get; set; }
        [DisplayName("Collected Funds Rate")]
        public decimal CollectedFundsRate { get; set; }
        /// <summary>
        /// MinimumInterestFee and MinimumInterest below are separate fields shown under the same
        /// Minimum Interest caption.
        /// </summary>
        [DisplayName("Minimum Interest")]
        public decimal MinimumInterestFee { get; set; }
        [DisplayName("Client No")]
        public string ClientNo { get; set; }
        /// <summary>
        /// ClearanceDays is an int, so it holds whole days only.
        /// </summary>
        [DisplayName("Clearance Days")]
        public int ClearanceDays { get; set; }
        [DisplayName("Client")]
        public string ClientName { get; set; }
        [DisplayName("Address")]
        public string Address { get; set; }
        [DisplayName("City")]
        public string City { get; set; }
        [DisplayName("State (CL-6)")]
        public string State { get; set; }
        [DisplayName("Zip")]
        public string Zip { get; set; }
        /// <summary>
        /// The totals and the interest figures after them are stored as given; nothing in this
        /// class sums or derives them.
        /// </summary>
        [DisplayName("Advances Total")]
        public decimal AdvancesTotal { get; set; }
        [DisplayName("Adjustments Total")]
        public decimal AdjustmentsTotal { get; set; }
        [DisplayName("Collections Total")]
        public decimal CollectionsTotal { get; set; }
        [DisplayName("InterestAmount Total")]
        public decimal InterestAmountTotal { get; set; }
        [DisplayName("Interest Fees")]
        public decimal InterestFee { get; set; }
        [DisplayName("Minimum Interest")]
        public decimal MinimumInterest { get; set; }
        [DisplayName("Collected Funds Interest")]
        public decimal CollectedFundsInterest { get; set; }
        [DisplayName("Total Interest Charged")]
        public decimal TotalInterestCharged { get; set; }
    }
}

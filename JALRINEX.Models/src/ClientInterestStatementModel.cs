/*
 * Gathers an interest statement for one client and sub loan: header details, rates, totals, the
 * row list and the search form. The constructor creates the search part, so its default statement
 * date is ready, while the row list stays null until it is filled. The totals are plain values set
 * from outside, and nothing here sums the rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientInterestStatementModel
    {
        /// <summary>
        /// The search model's constructor sets its date to the previous month's last day, so a new
        /// page starts with that choice.
        /// </summary>
        public ClientInterestStatementModel()
        {
            InterestStatementSearch = new InterestStatementSearchModel();
        }

        public int ClientId { get; set; }

        [DisplayName("Sub Loan No")]
        public int SubLoanSetupId { get; set; }

        [DisplayName("Type")]
        public string LoanTypeName { get; set; }

        /// <summary>
        /// Separate from InterestStatementSearch.StatementDate; this class does not link the two.
        /// </summary>
        public DateTimeOffset? StatementDate { get; set; }

        [DisplayName("Interest Rate")]
        public decimal InterestRate { get; set; }

        [DisplayName("Collected Funds Rate")]
        public decimal CollectedFundsRate { get; set; }

        [DisplayName("Minimum Interest")]
        public decimal MinimumInterestFee { get; set; }

        [DisplayName("Client No")]
        public string ClientNo { get; set; }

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

        /// <summary>
        /// Shares the label of MinimumInterestFee above; that one sits with the rates, this one
        /// with the charged amounts.
        /// </summary>
        [DisplayName("Minimum Interest")]
        public decimal MinimumInterest { get; set; }

        [DisplayName("Collected Funds Interest")]
        public decimal CollectedFundsInterest { get; set; }

        [DisplayName("Total Interest Charged")]
        public decimal TotalInterestCharged { get; set; }

        public IEnumerable<ClientInterestStatementListModel> InterestStatementList { get; set; }

        public InterestStatementSearchModel InterestStatementSearch { get; set; }
    }
}

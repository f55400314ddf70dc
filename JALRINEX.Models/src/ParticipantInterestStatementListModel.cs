/*
 * Defines a participant interest statement. ParticipantInterestStatementListModel is one line of
 * activity with advances, collections, adjustments, loan balance and interest.
 * ParticipantInterestStatementModel wraps those lines with loan terms, address, totals and a
 * search model. The statement's constructor creates the search model, while the line sequence
 * stays null until assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ParticipantInterestStatementListModel
    {
        public int Id { get; set; }
        /// <summary>
        /// ClientId and SubLoanSetupId are nullable, so a line need not name a client or a sub-loan
        /// setup.
        /// </summary>
        public int? ClientId { get; set; }
        public int? SubLoanSetupId { get; set; }
        /// <summary>
        /// InterestDate is held as text rather than as a date type, so no date parsing applies
        /// here.
        /// </summary>
        [DisplayName("Date")]
        public string InterestDate { get; set; }
        /// <summary>
        /// These four amounts are nullable, and a sum with a null gives null (10m + null is null),
        /// so coalesce before totalling.
        /// </summary>
        [DisplayName("Advances")]
        public decimal? Advances { get; set; }
        [DisplayName("Collections")]
        public decimal? Collections { get; set; }
        [DisplayName("Adjustments")]
        public decimal? Adjustments { get; set; }
        [DisplayName("Loan Balance")]
        public decimal? LoanBalance { get; set; }
        [DisplayName("Interest Amount")]
        public decimal? InterestAmount { get; set; }
        /// <summary>
        /// CashBalance and ActiveBalance are non-nullable and default to 0 when unset.
        /// </summary>
        [DisplayName("Cash Balance")]
        public decimal CashBalance { get; set; }
        [DisplayName("Active Balance")]
        public decimal ActiveBalance { get; set; }
        /// <summary>
        /// SubLoanId is a string and has no label, unlike SubLoanNo below.
        /// </summary>
        public string SubLoanId { get; set; }
        [DisplayName("Sub Loan No")]
        public string SubLoanNo { get; set; }

    }
    public class ParticipantInterestStatementModel
    {
        #region Basic
        /// <summary>
        /// Building the search model here keeps ParticipantInterestStatementSearch non-null for a
        /// new statement. Its public setter still allows it to be replaced or set to null later.
        /// </summary>
        public ParticipantInterestStatementModel()
        {
            ParticipantInterestStatementSearch = new ParticipantInterestStatementSearchModel();
        }
        /// <summary>
        /// SelectedParticipantName is a separate field from ParticipantName below, which carries
        /// the Client label.
        /// </summary>
        public string SelectedParticipantName { get; set; }
        public int ParticipantId { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        /// <summary>
        /// LoanTypeId is the id and LoanTypeName its display text; the header model in its own file
        /// carries only the name.
        /// </summary>
        [DisplayName("Loan Type")]
        public int LoanTypeId { get; set; }
        [DisplayName("Type")]
        public string LoanTypeName { get; set; }
        public DateTimeOffset? StatementDate { get; set; }
        [DisplayName("Interest Rate")]
        public decimal InterestRate { get; set; }
        [DisplayName("Collected Funds Rate")]
        public decimal CollectedFundsRate { get; set; }
        /// <summary>
        /// MinimumInterestRate and MinimumInterest are separate fields that both display as Minimum
        /// Interest.
        /// </summary>
        [DisplayName("Minimum Interest")]
        public decimal MinimumInterestRate { get; set; }
        [DisplayName("Client No")]
        public string ClientNo { get; set; }
        [DisplayName("Clearance Days")]
        public int ClearanceDays { get; set; }
        /// <summary>
        /// ParticipantNo has no DisplayName, while ParticipantName below is captioned Client.
        /// </summary>
        public string ParticipantNo { get; set; }
        [DisplayName("Client")]
        public string ParticipantName { get; set; }
        [DisplayName("Address")]
        public string Address { get; set; }
        [DisplayName("City")]
        public string City { get; set; }
        [DisplayName("State (CL-6)")]
        public string State { get; set; }
        [DisplayName("Zip")]
        public string Zip { get; set; }
        /// <summary>
        /// The totals are stored values; nothing here derives them from
        /// ParticipantInterestStatementList.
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
        /// <summary>
        /// Holds the statement lines. It stays null until assigned, because the constructor creates
        /// only the search model.
        /// </summary>
        public IEnumerable<ParticipantInterestStatementListModel> ParticipantInterestStatementList { get; set; }

        public ParticipantInterestStatementSearchModel ParticipantInterestStatementSearch { get; set; }
        #endregion
    }
}

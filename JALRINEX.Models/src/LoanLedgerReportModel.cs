/*
 * Carries the loan ledger report. LoanLedgerReportModel holds the search filters chosen on the
 * form and, once filled, the result rows. LoanLedgerReportListModel is one row of per-date ledger
 * amounts, and the DisplayName attributes give the label text shown for each property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class LoanLedgerReportModel
    {
        /// <summary>
        /// The constructor turns Include Participants on and sets RecourseId to -1 instead of int's
        /// default of 0; LoanLedgerReportList is left null until a caller assigns it.
        /// </summary>
        public LoanLedgerReportModel()
        {
            this.IncludeParticipants = true;
            this.RecourseId = -1;

        }
        public string ClientName { get; set; }
        public string SubLoanNo { get; set; }
        /// <summary>
        /// The label says Client Name even though this property holds the int id, not the name text
        /// kept in ClientName.
        /// </summary>
        [DisplayName("Client Name")]
        public int ClientId { get; set; }

        [DisplayName("Sub Loan Type")]
        public int SubLoanSetupId { get; set; }

        [DisplayName("Loan Type")]
        public int SubLoanType { get; set; }

        [DisplayName("Include Participants")]
        public bool IncludeParticipants { get; set; }

        [DisplayName("Recourse/NonRecourse")]
        public int RecourseId { get; set; }

        /// <summary>
        /// With ApplyFormatInEditMode set, the MM/dd/yyyy format also applies in edit fields, so a
        /// value shows as month/day/year with no time or offset.
        /// </summary>
        [DisplayName("Start Date")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        public DateTimeOffset? StartDate { get; set; }

        [DisplayName("End Date")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        public DateTimeOffset? EndDate { get; set; }
        public bool GetLookUps { get; set; }
        public string reportType { get; set; }
        public IEnumerable<LoanLedgerReportListModel> LoanLedgerReportList { get; set; }
    }

    public class LoanLedgerReportListModel
    {
        public int Id { get; set; }
        [DisplayName("Date")]
        public DateTimeOffset? LedgerDate { get; set; }
        /// <summary>
        /// Sales is labelled Collateral, so the column name users see differs from the property
        /// name.
        /// </summary>
        [DisplayName("Collateral")]
        public decimal Sales { get; set; }
        [DisplayName("Cash Receipts")]
        public decimal CashReceipts { get; set; }
        [DisplayName("Discounts")]
        public decimal Discounts { get; set; }
        [DisplayName("ChargeBack-Dilutive")]
        public decimal ChargeBackDilutive { get; set; }
        [DisplayName("ChargeBack-NonDilutive")]
        public decimal ChargeBackNonDilutive { get; set; }
        [DisplayName("Advances")]
        public decimal Advances { get; set; }
        [DisplayName("NetCollections")]
        public decimal NetCollections { get; set; }
        [DisplayName("Fees")]
        public decimal Fees { get; set; }
        [DisplayName("Write-Off")]
        public decimal WriteOff { get; set; }
        [DisplayName("Total Collateral")]
        public decimal TotalCollateral { get; set; }
        [DisplayName("Funds Employed")]
        public decimal FundsEmployed { get; set; }
        [DisplayName("Reserves")]
        public decimal Reserves { get; set; }
    }
}

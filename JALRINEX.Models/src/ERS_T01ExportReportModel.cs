/*
 * Describes one T01 report row for export, with every value as a string. Its names and labels
 * match ERS_T01ReportListModel, except that it has no Id and no RemitanceAdvice, so this type
 * cannot carry those two values.
 */
using System;
using System.ComponentModel;
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    public class ERS_T01ExportReportModel
    {
        /// <summary>
        /// The display name keeps a trailing space, as it does in ERS_T01ReportListModel.
        /// </summary>
        [DisplayName("Date ")]
        public string TransactionDate { get; set; }
        [DisplayName("Client No")]
        public string ClientNo { get; set; }
        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Participant Name")]
        public string ParticipantName { get; set; }
        [DisplayName("Sub Loan")]
        public string SubLoanNo { get; set; }
        [DisplayName("Type")]
        public string Type { get; set; }
        /// <summary>
        /// TransactionTypeValue is labelled Assignment No, so the label does not name the property.
        /// </summary>
        [DisplayName("Assignment No")]
        public string TransactionTypeValue { get; set; }
        [DisplayName("Collateral Amount")]
        public string CollateralAmount { get; set; }
        [DisplayName("Discounts")]
        public string Discount { get; set; }
        [DisplayName("Fees")]
        public string Fees { get; set; }
        [DisplayName("Collected Amount")]
        public string CollectedAmount { get; set; }
        [DisplayName("Client Advances")]
        public string ClientAdvances { get; set; }
        [DisplayName("Write Off")]
        public string WriteOff { get; set; }
        [DisplayName("Total Collateral")]
        public string TotalCollateral { get; set; }
        [DisplayName("Funds Employed")]
        public string FundsEmployed { get; set; }
        [DisplayName("Total Reserves")]
        public string TotalReserves { get; set; }

        [DisplayName("Fee Type")]
        public string FeeType { get; set; }
        [DisplayName("Sub Type")]
        public string SubType { get; set; }

    }
}

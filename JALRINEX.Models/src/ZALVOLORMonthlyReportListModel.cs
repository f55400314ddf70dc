/*
 * Display row for the monthly ZALVOLOR report; its DisplayName attributes give each column its
 * heading. The columns run from client details through gross AR, collections and adjustments,
 * reserves, funds employed and its NFE breakdown, aging buckets, and eligibility and availability
 * figures, to fees, risk and recourse. Amount columns are nullable decimals, so a missing figure
 * stays null rather than zero, while a few columns are strings. It matches ZALVOLORReportListModel
 * except for the monthly collection and chargeback columns and the absence of the invoice aging
 * columns and NAICSCode.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ZALVOLORMonthlyReportListModel
    {
        [DisplayName("Client Name")]
        public string ClientName { get; set; }
        [DisplayName("Account Executive")]
        public string AccountExecutive { get; set; }
        [DisplayName("Active/Inactive")]
        public string Status { get; set; }
        [DisplayName("Client Ref")]
        public string ClientNo { get; set; }
        [DisplayName("<SortFld2>")]
        public string Sortfield2 { get; set; }
        [DisplayName("Loan Type")]
        public string LoanType { get; set; }
        /// <summary>
        /// Headings differ from property names here and below, such as NetPurchases shown as
        /// "Invoices", so bind columns by property name.
        /// </summary>
        [DisplayName("Gross AR b/f")]
        public decimal? GrossARBF { get; set; }
        [DisplayName("Invoices")]
        public decimal? NetPurchases { get; set; }
        /// <summary>
        /// A string, unlike the decimal amounts around it, as are OverPayments and holdAccounts
        /// below.
        /// </summary>
        [DisplayName("Credit Memo")]
        public string CreditMemo { get; set; }
        /// <summary>
        /// Monthly collection figure; the daily report model has NetCollectionsDaily in this
        /// position under the same heading.
        /// </summary>
        [DisplayName("Collections")]
        public decimal? NetCollectionsMonthly { get; set; }
        [DisplayName("AR Bulk Net Collections Monthly")]
        public decimal? ARBulkNetCollectionsMonthly { get; set; }
        [DisplayName("Non Factored")]
        public decimal? NonFactored { get; set; }
        [DisplayName("OverPayments")]
        public string OverPayments { get; set; }
        [DisplayName("Hold Account")]
        public string holdAccounts { get; set; }
        /// <summary>
        /// Monthly counterpart of chargebackDaily in the daily model, shown under the same
        /// "Chargebacks" heading.
        /// </summary>
        [DisplayName("Chargebacks")]
        public decimal? chargebackMonthly { get; set; }
        [DisplayName("Shortpays")]
        public decimal? shortpays { get; set; }
        [DisplayName("Returns")]
        public decimal? Returns { get; set; }
        [DisplayName("Write Offs")]
        public decimal? WriteOffs { get; set; }
        [DisplayName("Gross AR c/f")]
        public decimal? GrossARAF { get; set; }
        [DisplayName("CheckSum AR")]
        public decimal? CheckSumAR { get; set; }
        [DisplayName("Total Reservs")]
        public decimal? totalReserv { get; set; }
        [DisplayName("Funds Employed")]
        public decimal? fundsemployed { get; set; }
        [DisplayName("checksum NFE")]
        public decimal? checksumNFE { get; set; }
        [DisplayName("NFE AR")]
        public decimal? NFEAR { get; set; }
        [DisplayName("NFE Bulk")]
        public decimal? NFEBulk { get; set; }
        [DisplayName("NFE Inventory")]
        public decimal? NFEInventory { get; set; }
        [DisplayName("NFE Equipment")]
        public decimal? NFEEquipment { get; set; }
        [DisplayName("NFE Participants")]
        public decimal? NFEParticipants { get; set; }
        [DisplayName("NFE Other")]
        public decimal? NFEOther { get; set; }
        [DisplayName("NFE Real Estate")]
        public decimal? NFERealEstate { get; set; }
        /// <summary>
        /// The heading repeats the property name, including the leading underscore.
        /// </summary>
        [DisplayName("_Current")]
        public decimal? _Current { get; set; }
        /// <summary>
        /// Each aging property is named by the upper bound of its bucket: Aging30 holds 0-30 days
        /// and Aging60 holds 31-60.
        /// </summary>
        [DisplayName("Aging 0-30")]
        public decimal? Aging30 { get; set; }
        [DisplayName("Aging 31-60")]
        public decimal? Aging60 { get; set; }
        [DisplayName("Aging 61-90")]
        public decimal? Aging90 { get; set; }
        [DisplayName("Aging 91-120")]
        public decimal? Aging120 { get; set; }
        [DisplayName("Aging 121_135")]
        public decimal? Aging135 { get; set; }
        /// <summary>
        /// The exception is Aging136, which is named by its lower bound and covers 136 days and
        /// over, after the 121-135 bucket of Aging135.
        /// </summary>
        [DisplayName("Aging 136+")]
        public decimal? Aging136 { get; set; }
        [DisplayName("Discount")]
        public decimal? Discount { get; set; }
        [DisplayName("OnAccCashQueue")]
        public decimal? OnAccCashQueue { get; set; }
        [DisplayName("Checksum Aging")]
        public decimal? ChecksumAging { get; set; }
        [DisplayName("Advance Rate")]
        public decimal? AdvanceRate { get; set; }
        [DisplayName("Inel Recourse")]
        public decimal? InelRec { get; set; }
        [DisplayName("Inel AR")]
        public decimal? InelAR { get; set; }
        [DisplayName("Inel Tot")]
        public decimal? InelTot { get; set; }
        [DisplayName("Eligible AR")]
        public decimal? EligibleAR { get; set; }
        [DisplayName("Avail Gross")]
        public decimal? AvailGross { get; set; }
        [DisplayName("Availability")]
        public decimal? Availability { get; set; }
        [DisplayName("Avail at 90%")]
        public decimal? AvailAT90 { get; set; }
        [DisplayName("Over 90%")]
        public decimal? Over90 { get; set; }

        /// <summary>
        /// A string column whose heading asks for it to be left blank.
        /// </summary>
        [DisplayName("Leave Blank")]
        public string blankfield { get; set; }

        [DisplayName("M-T-D Fees")]
        public decimal? FeesMTD { get; set; }

        [DisplayName("Client Rrisk")]
        public decimal? ClientRisk { get; set; }
        [DisplayName("Recourse/Non-recourse")]
        public string RecourseNonRecourse { get; set; }

    }
}

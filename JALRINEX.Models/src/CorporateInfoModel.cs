/*
 * Captures a client's corporate registration details and a yes/no debt questionnaire with
 * follow-up fields, each field carrying its own data-annotation rule. The constructor creates
 * TradeStyle, so it is not null after construction unless replaced, while TradeStyleList stays
 * null until something assigns it. Every annotated field except CompanyType uses Required, which
 * rejects null values and null, empty or whitespace-only strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class CorporateInfoModel : BaseModel
    {
        public CorporateInfoModel()
        {
            TradeStyle = new TradeStyleModel();
        }
        public int Id { get; set; }
        public int ClientId { get; set; }

        [Required(ErrorMessage = "Please Enter Legal Name of Company.")]
        [DisplayName("Legal Name of Company (B-1)")]
        public string LegalName { get; set; }

        [Required(ErrorMessage = "Please Enter DBA.")]
        [DisplayName("DBA (B-2)")]
        public string DBA { get; set; }

        /// <summary>
        /// Range from 1 makes the default of 0 fail, so a company type has to be picked; any
        /// positive id passes.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Company Type.")]
        [DisplayName("CompanyType (B-3)")]
        public int CompanyType { get; set; }

        /// <summary>
        /// Both dates are strings, so Required only checks that some text is present; a value that
        /// is not a date still passes here.
        /// </summary>
        [Required(ErrorMessage = "Please Enter Date Business Started.")]
        [DisplayName("Date Business Started (B-4)")]
        public string DateBusinessStarted { get; set; }

        [Required(ErrorMessage = "Please Select State of Incorporation.")]
        [DisplayName("State of Incorporation (B-5)")]
        public string StateIncorporation { get; set; }

        [Required(ErrorMessage = "Please Enter Date of Incorporation.")]
        [DisplayName("Date of Incorporation (B-6)")]
        public string DateIncorporation { get; set; }

        /// <summary>
        /// Only presence is checked; no pattern constrains the format of the tax id.
        /// </summary>
        [Required(ErrorMessage = "Please Enter Federal Tax ID Number.")]
        [DisplayName("Federal Tax ID Number (B-7)")]
        public string FederalTaxIDNo { get; set; }

        /// <summary>
        /// A bool is never null, so Required always succeeds here and at the other yes/no fields,
        /// and an unanswered question simply reads as false.
        /// </summary>
        [Required(ErrorMessage = "Please Select Loans or outstanding lines of credit.")]
        [DisplayName("Loans or outstanding lines of credit (D-1)")]
        public bool Isoutstanding { get; set; }

        /// <summary>
        /// Required does not look at other fields, so Lender, Collateral and the other follow-up
        /// answers must be filled even when the related yes/no answer is false.
        /// </summary>
        [Required(ErrorMessage = "Please Enter Lender.")]
        [DisplayName("Lender (D-2)")]
        public string Lender { get; set; }

        [Required(ErrorMessage = "Please Enter Collateral.")]
        [DisplayName("Collateral (D-3)")]
        public string Collateral { get; set; }

        /// <summary>
        /// This is nullable, so an unset amount stays null and fails Required; an entered 0 is
        /// accepted, and so is a negative amount, since no Range is applied.
        /// </summary>
        [Required(ErrorMessage = "Please Enter Amount Outstanding.")]
        [DisplayName("Amount Outstanding (D-4)")]
        public decimal? OutstandingAmount { get; set; }

        [Required(ErrorMessage = "Please Select Personal Guaranty.")]
        [DisplayName("Personal  Guaranty (D-5)")]
        public bool PersonalGuaranty { get; set; }

        [Required(ErrorMessage = "Please Select Financed or factored receivables before.")]
        [DisplayName("Financed or factored receivables before (D-6)")]
        public bool IsFactoredReceivables { get; set; }

        [Required(ErrorMessage = "Please Enter Receivable Company Name.")]
        [DisplayName("Receivable Company Name (D-7)")]
        public string ReceivableCompanyName { get; set; }

        [Required(ErrorMessage = "Please Select Currently financing with this company.")]
        [DisplayName("Currently financing with this company (D-8)")]
        public bool IsFinancing { get; set; }

        [Required(ErrorMessage = "Please Enter Current amount of AR factored.")]
        [DisplayName("Current amount of AR factored (D-9)")]
        public decimal? ARFactoredAmount { get; set; }

        [Required(ErrorMessage = "Please Enter Other types of financing.")]
        [DisplayName("Other types of financing (D-10)")]
        public string OtherTypesOfFinancing { get; set; }

        [Required(ErrorMessage = "Please Select Past Due Taxes.")]
        [DisplayName("Past Due Taxes (D-11)")]
        public bool IsPastDueTaxes { get; set; }

        [Required(ErrorMessage = "Please Select Lien filed by the government for the past due taxes.")]
        [DisplayName("Lien filed by the government for the past due taxes (D-12)")]
        public bool IsLienFiledForpastDueTaxes { get; set; }

        public TradeStyleModel TradeStyle { get; set; }

        public IEnumerable<TradeStyleModel> TradeStyleList { get; set; }
    }
}

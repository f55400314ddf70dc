/*
 * Corporate background for one client, tied to a ClientDetail: legal names, incorporation details,
 * existing debt and factoring flags with their amounts, and tax-status flags.
 */
using System;

namespace JALRINEX.Models
{
    public class CorporateInfo:BaseEntity
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string LegalName { get; set; }
        public string DBA { get; set; }
        /// <summary>
        /// A plain int, with no CompanyType navigation declared here.
        /// </summary>
        public int CompanyType { get; set; }
        /// <summary>
        /// Dates are kept as strings, so this class enforces no format on them.
        /// </summary>
        public string DateBusinessStarted { get; set; }
        public string StateIncorporation { get; set; }
        public string DateIncorporation { get; set; }
        public string FederalTaxIDNo { get; set; }
        /// <summary>
        /// The flags are stored apart from the amounts and names they go with, and nothing here
        /// keeps the two in step.
        /// </summary>
        public bool Isoutstanding { get; set; }
        public string Lender { get; set; }
        public string Collateral { get; set; }
        public Nullable<decimal> OutstandingAmount { get; set; }
        public bool PersonalGuaranty { get; set; }
        public bool IsFactoredReceivables { get; set; }
        public string ReceivableCompanyName { get; set; }
        public bool IsFinancing { get; set; }
        public Nullable<decimal> ARFactoredAmount { get; set; }
        public string OtherTypesOfFinancing { get; set; }
        public bool IsPastDueTaxes { get; set; }
        public bool IsLienFiledForpastDueTaxes { get; set; }
        public bool IsActive { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual ClientDetail ClientDetail { get; set; }
    }
}

/*
 * Stores one client's master setup: account executive, previous factor, UCC dates, volume and risk
 * figures, tax guard details, loan terms such as advance rate and ineligibility, contract and
 * maturity dates, classification codes and audit fields.
 */
namespace JALRINEX.Models
{
    using System;
    
    public class MasterClientSetup : BaseEntity
    {
        public int Id { get; set; }
        /// <summary>
        /// ClientId is the only non-nullable value besides Id, so every setup row names a client,
        /// while any other setting may be left null.
        /// </summary>
        public int ClientId { get; set; }
        public Nullable<int> AccExecutive { get; set; }
        public string PreviousFactor { get; set; }
        public Nullable<int> LOI { get; set; }
        public Nullable<System.DateTimeOffset> UCCDate { get; set; }
        public Nullable<System.DateTimeOffset> UCCExpirationDate { get; set; }
        public string Verification { get; set; }
        public Nullable<decimal> Volume { get; set; }
        public Nullable<decimal> FFRiskRating { get; set; }
        public Nullable<decimal> AvgInvoiceSize { get; set; }
        public Nullable<decimal> ClientCreditLimit { get; set; }
        public Nullable<int> Industry { get; set; }
        public Nullable<int> TaxGuard { get; set; }
        public Nullable<decimal> TaxGaurdAmount { get; set; }
        public Nullable<System.DateTimeOffset> TaxGaurdDate { get; set; }
        /// <summary>
        /// MasterLoanType, Recourse, Notification, Industry and GroupCode are stored as nullable
        /// ints, not as text or object references, so their meaning comes from whatever list maps
        /// those numbers.
        /// </summary>
        public Nullable<int> MasterLoanType { get; set; }
        public Nullable<decimal> AdvanceRate { get; set; }
        public Nullable<decimal> ShortPayRule { get; set; }
        public Nullable<decimal> Ineligibility { get; set; }
        public string ClientNo { get; set; }
        public string Comments { get; set; }
        /// <summary>
        /// ContractDate, MaturityDate and Term are separate fields; the class does not derive any
        /// one of them from the others.
        /// </summary>
        public Nullable<System.DateTimeOffset> ContractDate { get; set; }
        public Nullable<System.DateTimeOffset> MaturityDate { get; set; }
        public Nullable<int> Term { get; set; }
        public Nullable<int> RenewalNotice { get; set; }
        public Nullable<int> Recourse { get; set; }
        public Nullable<int> Notification { get; set; }
        public Nullable<int> GroupCode { get; set; }
        public string IndustryNAICSCode { get; set; }
        public string IndexRefID { get; set; }
        public string UniqueID { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    }
}

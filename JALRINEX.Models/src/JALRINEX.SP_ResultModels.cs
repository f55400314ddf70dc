/*
 * Defines result row types for client and participant status. Six classes each hold one category
 * named in the class name, from receivables to real estate. Each carries gross, ineligible, net
 * eligible, advance rate, gross available, funds employed and estimated fee figures. Two
 * participant rows carry funds employed and estimated fees. Every class extends BaseEntity and
 * holds data only, with no logic linking the figures.
 */
namespace JALRINEX.Models
{
    using System;
    
    public class JALRINEX_SP_GetClientStatusClientAR_Result : BaseEntity
    {
        /// <summary>
        /// Each figure is nullable, and C# lifted arithmetic turns any sum with a null into null:
        /// 100m + null gives null. Coalesce first, as with GrossReceivable ?? 0, wherever a missing
        /// value should count as 0.
        /// </summary>
        public Nullable<decimal> GrossReceivable { get; set; }
        public Nullable<decimal> IneligibleSetAsides { get; set; }
        public Nullable<decimal> IneligibleInvoices { get; set; }
        public Nullable<decimal> NeteligibleAccountReceivables { get; set; }
        /// <summary>
        /// In this class xAdvanceRate is a decimal?, so fractional rates fit.
        /// </summary>
        public Nullable<decimal> xAdvanceRate { get; set; }
        public Nullable<decimal> GrossAvailable { get; set; }
        public Nullable<decimal> FundsEmployed { get; set; }
        public Nullable<decimal> EstimatedFee { get; set; }
    }

    public class JALRINEX_SP_GetClientStatusEquipmentDetail_Result : BaseEntity
    {
        public Nullable<decimal> GrossEquipment { get; set; }
        public Nullable<decimal> IneligibleEquipment { get; set; }
        public Nullable<decimal> NetEligibleEquipment { get; set; }
        /// <summary>
        /// Here xAdvanceRate is int?, unlike the decimal? in the other categories, so only
        /// whole-number rates fit. It converts implicitly to decimal? when combined with their
        /// figures.
        /// </summary>
        public Nullable<int> xAdvanceRate { get; set; }
        public Nullable<decimal> GrossAvailable { get; set; }
        public Nullable<decimal> FundsEmployed { get; set; }
        public Nullable<decimal> EstimatedFee { get; set; }
    }

    public class JALRINEX_SP_GetClientStatusExportDetail_Result : BaseEntity
    {
        /// <summary>
        /// Like the receivables row, the export row has two ineligible fields, set-asides and
        /// invoices, where the remaining categories have one.
        /// </summary>
        public Nullable<decimal> GrossExport { get; set; }
        public Nullable<decimal> IneligibleSetAsides { get; set; }
        public Nullable<decimal> IneligibleInvoices { get; set; }
        public Nullable<decimal> NeteligibleAccountReceivables { get; set; }
        public Nullable<decimal> xAdvanceRate { get; set; }
        public Nullable<decimal> GrossAvailable { get; set; }
        public Nullable<decimal> FundsEmployed { get; set; }
        public Nullable<decimal> EstimatedFee { get; set; }
    }

    public class JALRINEX_SP_GetClientStatusInventoryDetail_Result : BaseEntity
    {
        public Nullable<decimal> GrossInventory { get; set; }
        public Nullable<decimal> IneligibleInventory { get; set; }
        public Nullable<decimal> NetEligibleInventory { get; set; }
        public Nullable<decimal> xAdvanceRate { get; set; }
        public Nullable<decimal> GrossAvailable { get; set; }
        public Nullable<decimal> FundsEmployed { get; set; }
        public Nullable<decimal> EstimatedFee { get; set; }
    }

    public class JALRINEX_SP_GetClientStatusOtherDetail_Result : BaseEntity
    {
        public Nullable<decimal> GrossOther { get; set; }
        public Nullable<decimal> IneligibleOther { get; set; }
        public Nullable<decimal> NetEligibleOther { get; set; }
        public Nullable<decimal> xAdvanceRate { get; set; }
        public Nullable<decimal> GrossAvailable { get; set; }
        public Nullable<decimal> FundsEmployed { get; set; }
        public Nullable<decimal> EstimatedFee { get; set; }
    }

    public class JALRINEX_SP_GetClientStatusRealEstateDetail_Result : BaseEntity
    {
        public Nullable<decimal> GrossRealEstate { get; set; }
        public Nullable<decimal> IneligibleRealEstate { get; set; }
        public Nullable<decimal> NetEligibleRealEstate { get; set; }
        public Nullable<decimal> xAdvanceRate { get; set; }
        public Nullable<decimal> GrossAvailable { get; set; }
        public Nullable<decimal> FundsEmployed { get; set; }
        public Nullable<decimal> EstimatedFee { get; set; }
    }

    public class JALRINEX_SP_GetParticipantStatusforClient_Result : BaseEntity
    {
        public Nullable<int> ParticipantId { get; set; }
        /// <summary>
        /// FundsEmployed and EstimatedFees are non-nullable and default to 0, while ParticipantId
        /// may be null.
        /// </summary>
        public decimal FundsEmployed { get; set; }
        public decimal EstimatedFees { get; set; }
        /// <summary>
        /// SubLoanType is an int in this row.
        /// </summary>
        public int SubLoanType { get; set; }
    }

    public class JALRINEX_SP_GetParticipantStatus_Result : BaseEntity
    {
        /// <summary>
        /// Holds the same two non-nullable figures as the row above, keyed here by nullable client
        /// and participant ids with a company name.
        /// </summary>
        public decimal FundsEmployed { get; set; }
        public decimal EstimatedFees { get; set; }
        public Nullable<int> ClientId { get; set; }
        public string CompanyName { get; set; }
        public Nullable<int> ParticipantId { get; set; }
    }
}

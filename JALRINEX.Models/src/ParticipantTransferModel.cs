/*
 * Defines the transfer request a participant makes to another client and sub loan, and the status
 * models shown per category. ParticipantStatusSetupModel groups one model for each of seven
 * categories: AR, combined, equipment, exports, inventory, other and real estate. Each holds funds
 * employed, estimated fees and net outstanding as nullable decimals. Its constructor creates all
 * seven, so a view can read any of them without null checks.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    /// <summary>
    /// Transfer input validated by data annotations: both target ids need a value of at least 1,
    /// and the amount is required.
    /// </summary>
    public class ParticipantTransferModel : BaseModel
    {
        /// <summary>
        /// A Range from 1 rejects 0, the int default, so an unselected client fails.
        /// </summary>
        [DisplayName("To Client Name (PM-19)")]
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select To Client Name (PM-19)")]
        public int ToClientId { get; set; }


        [DisplayName("Sub Loan No (PM-20)")]
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Sub Loan No (PM-20)")]
        public int ToSubLoanSetupId { get; set; }

        [DisplayName("(PM-20a)")]
        public string ToLoanTypeName { get; set; }

        [DisplayName("Notes (PM-22)")]
        public string Notes { get; set; }

        /// <summary>
        /// Nullable, so an empty input binds as null and trips Required. The attributes place no
        /// bound on the amount, so zero or negative values pass them.
        /// </summary>
        [DisplayName("Transfer Amount (PM-21)")]
        [Required(ErrorMessage = "Please Enter the Transfer Amount  (PM-21)")]
        public decimal? TransferAmount { get; set; }
        /// <summary>
        /// Not validated; when unset they hold 0 and DateTimeOffset.MinValue.
        /// </summary>
        public int CreatedBy { get; set; }
        public DateTimeOffset CreatedOn { get; set; }
        public int ParticipantId { get; set; }
    }

    /// <summary>
    /// Holds a client name and the seven category models; any of those properties can still be
    /// assigned null after construction.
    /// </summary>
    public class ParticipantStatusSetupModel
    {
        public ParticipantStatusSetupModel()
        {
            ParticipantStatusAR = new ParticipantStatusARModel();
            ParticipantStatusCombined = new ParticipantStatusCombinedModel();
            ParticipantStatusEquipment = new ParticipantStatusEquipmentModel();
            ParticipantStatusExports = new ParticipantStatusExportsModel();
            ParticipantStatusInventory = new ParticipantStatusInventoryModel();
            ParticipantStatusOther = new ParticipantStatusOtherModel();
            ParticipantStatusRealEstate = new ParticipantStatusRealEstateModel();
        }

        public string ClientName { get; set; }

        public ParticipantStatusARModel ParticipantStatusAR { get; set; }

        public ParticipantStatusCombinedModel ParticipantStatusCombined { get; set; }

        public ParticipantStatusEquipmentModel ParticipantStatusEquipment { get; set; }

        public ParticipantStatusExportsModel ParticipantStatusExports { get; set; }

        public ParticipantStatusInventoryModel ParticipantStatusInventory { get; set; }

        public ParticipantStatusOtherModel ParticipantStatusOther { get; set; }

        public ParticipantStatusRealEstateModel ParticipantStatusRealEstate { get; set; }
    }

    /// <summary>
    /// Nullable amounts stay null until set, so an unset figure renders empty instead of 0. Among
    /// these category models, only AR adds an int SubLoanType.
    /// </summary>
    public class ParticipantStatusARModel
    {
        public int Id { get; set; }

        [DisplayName("Funds Employed(PAS-1)")]
        public decimal? FundsEmployed { get; set; }

        [DisplayName("Estimated Fees(PAS-2)")]
        public decimal? EstimatedFees { get; set; }

        [DisplayName("Net Outstanding(PAS-3)")]
        public decimal? NetOutstanding { get; set; }

        /// <summary>
        /// An int, unlike the string SubLoanType on the approval row.
        /// </summary>
        public int SubLoanType { get; set; }

    }
    /// <summary>
    /// Each category model has an Id and the three amounts, with its own PAS-numbered labels.
    /// </summary>
    public class ParticipantStatusInventoryModel
    {
        public int Id { get; set; }

        [DisplayName("Funds Employed(PAS-4)")]
        public decimal? FundsEmployed { get; set; }

        [DisplayName("Estimated Fees(PAS-5)")]
        public decimal? EstimatedFees { get; set; }

        [DisplayName("Net Outstanding(PAS-6)")]
        public decimal? NetOutstanding { get; set; }

    }
    public class ParticipantStatusEquipmentModel
    {
        public int Id { get; set; }

        [DisplayName("Funds Employed(PAS-7)")]
        public decimal? FundsEmployed { get; set; }

        [DisplayName("Estimated Fees(PAS-8)")]
        public decimal? EstimatedFees { get; set; }

        [DisplayName("Net Outstanding(PAS-9)")]
        public decimal? NetOutstanding { get; set; }

    }
    public class ParticipantStatusRealEstateModel
    {
        public int Id { get; set; }

        [DisplayName("Funds Employed(PAS-10)")]
        public decimal? FundsEmployed { get; set; }

        [DisplayName("Estimated Fees(PAS-11)")]
        public decimal? EstimatedFees { get; set; }

        [DisplayName("Net Outstanding(PAS-12)")]
        public decimal? NetOutstanding { get; set; }

    }
    public class ParticipantStatusExportsModel
    {
        public int Id { get; set; }

        [DisplayName("Funds Employed(PAS-7)")]
        public decimal? FundsEmployed { get; set; }

        [DisplayName("Estimated Fees(PAS-8)")]
        public decimal? EstimatedFees { get; set; }

        [DisplayName("Net Outstanding(PAS-9)")]
        public decimal? NetOutstanding { get; set; }

    }
    public class ParticipantStatusOtherModel
    {
        public int Id { get; set; }

        [DisplayName("Funds Employed(PAS-16)")]
        public decimal? FundsEmployed { get; set; }

        [DisplayName("Estimated Fees(PAS-17)")]
        public decimal? EstimatedFees { get; set; }

        [DisplayName("Net Outstanding(PAS-18)")]
        public decimal? NetOutstanding { get; set; }

    }
    /// <summary>
    /// Combined follows the same three-amount shape. Nothing here computes it from the other
    /// categories, so it holds whatever is assigned.
    /// </summary>
    public class ParticipantStatusCombinedModel
    {
        public int Id { get; set; }

        [DisplayName("Funds Employed(PAS-19)")]
        public decimal? FundsEmployed { get; set; }

        [DisplayName("Estimated Fees(PAS-20)")]
        public decimal? EstimatedFees { get; set; }

        [DisplayName("Net Outstanding(PAS-21)")]
        public decimal? NetOutstanding { get; set; }
    }
}

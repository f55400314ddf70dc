/*
 * Defines the settings for one scheduled date of a sub loan, and the sub loan setup model that
 * embeds two of them, one for settlement and one for interest due. Data annotations check required
 * fields and ranges when the object is validated. SubLoanSetupModel also implements
 * IValidatableObject, whose Validate adds checks that depend on SubLoanType. Its constructor fills
 * defaults from the current date and the pending workflow rule.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    /// <summary>
    /// Fields sit in regions labelled SW, SB, SM, SS, SQ and SSA, each grouping the inputs of one
    /// schedule option; attribute rules in any region apply whenever the object is validated.
    /// </summary>
    public class SubLoanSetupDateModel : BaseModel
    {
        public int Id { get; set; }

        public int SubLoanSetUpId { get; set; }

        public int DateType { get; set; }

        [Required(ErrorMessage = "Please Select Start Date")]
        [DisplayName("Start Date")]
        public DateTimeOffset? StartDate { get; set; }

        /// <summary>
        /// HowOften is a string, so Range converts it to int before comparing: "3" passes, while
        /// "0" and non-numeric text fail. Null or empty passes, because Range skips empty values.
        /// </summary>
        [DisplayName("How Often")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select How Often.")]
        public string HowOften { get; set; }

        [Required(ErrorMessage = "Please Select End Date")]
        [DisplayName("End Date")]
        public DateTimeOffset? EndDate { get; set; }

        /// <summary>
        /// Required rejects null and Range rejects 0 or less, so a valid value is at least 1.
        /// </summary>
        [Required(ErrorMessage = "Please Select Reminder Days")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Reminder.")]
        [DisplayName("Reminder")]
        public int? DaysToRemind { get; set; }


        #region SW

        [DisplayName("Every (SW-4)")]
        public int? Week { get; set; }

        [DisplayName("week on(SW-5)")]
        public int? WeekDay { get; set; }

        #endregion SW

        #region SB

        [DisplayName("Every 2 Week on(SB-4)")]
        public int? BiWeekDay { get; set; }

        #endregion SB

        #region SM

        /// <summary>
        /// Required here does not depend on HowOften: Month and MonthDay must be set even when the
        /// fields of another region are the ones filled in.
        /// </summary>
        [Required(ErrorMessage = "Please Select Every Month")]
        [DisplayName("Every(SM-4)")]
        public int? Month { get; set; }

        [Required(ErrorMessage = "Please Select Month of the Day")]
        [DisplayName("month on the day(SM-5)")]
        public int? MonthDay { get; set; }

        #endregion SM

        #region SS

        [DisplayName("On the (SS-4)")]
        public int? FirstDay { get; set; }

        [DisplayName("and the (SS-5)")]
        public int? LastDay { get; set; }

        #endregion SS

        #region SQ

        [DisplayName("Quarterly")]
        public string QuarterlyDates { get; set; }

        #endregion SQ

        #region SSA

        public DateTimeOffset? AnnualSettlementDate { get; set; }

        public string AnnualSettlement { get; set; }

        [DisplayName("on(SSA-4)")]
        public DateTimeOffset? FirstSettlementDate { get; set; }

        [DisplayName("and (SSA-5)")]
        public DateTimeOffset? SecondSettlementDate { get; set; }

        #endregion SSA

        [DisplayName("Settlement Date")]
        public DateTimeOffset? FinalSettlementDate { get; set; }

        public string OnceSettlement { get; set; }
    }

    /// <summary>
    /// Attribute rules cover fields that every sub loan type needs, and Validate adds the fields
    /// that depend on the chosen type.
    /// </summary>
    public class SubLoanSetupModel : BaseModel, IValidatableObject
    {
        public SubLoanSetupModel()
        {
            // Both date models are created up front, so a view can bind into them without null
            // checks.
            SubLoanSetupSettlementDate = new SubLoanSetupDateModel();
            SubLoanInterestDueDate = new SubLoanSetupDateModel();
            // Joins today's day number with a fixed suffix: on the 7th this gives "7 th of every
            // month".
            SettlementDateDesc = DateTimeOffset.Now.Day + " th of every month";
            InterestDueDateDesc = DateTimeOffset.Now.Day + " th of every month";
            // Both dates default to the current moment, time of day included, so the Participation
            // null checks in Validate pass unless binding clears them.
            SettlementDate = DateTimeOffset.Now;
            InterestDueDate = DateTimeOffset.Now;
            // Convert.ToInt32 yields the enum's underlying number, so a new setup starts at the
            // SubLoanPending rule.
            WorkFlowRuleId = Convert.ToInt32(GlobalEnums.WorkFlowRule.SubLoanPending);
            EligibilityCriteria = new EligibilityCriteriaModel();
        }

        public int Id { get; set; }


        [DisplayName("Client")]
        public int ClientId { get; set; }


        [DisplayName("Sub Loan Type")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Sub Loan Type.")]
        public int SubLoanType { get; set; }

        [Required(ErrorMessage = "Please Enter Line Credit Limit.")]
        [DisplayName("Line Credit Limit")]
        public decimal? LineCreditLimit { get; set; }

        [Required(ErrorMessage = "Please Enter Advance Rate.")]
        [DisplayName("Advance Rate")]
        public decimal? AdvanceRate { get; set; }

        [Required(ErrorMessage = "Please Enter Interest Rate.")]
        [DisplayName("Interest Rate")]
        public decimal? InterestRate { get; set; }

        [Required(ErrorMessage = "Please Select Interest Rate Type.")]
        [DisplayName("Interest Rate Type")]
        public string InterestRateType { get; set; }


        [Required(ErrorMessage = "Please Enter Minimum Interest Rate.")]
        [DisplayName("Minimum Interest Rate")]
        public decimal? MinimumInterestRate { get; set; }


        [Required(ErrorMessage = "Please Enter Minimum Interest Fee.")]
        [DisplayName("Minimum Interest Fee")]
        public decimal? MinimumInterestFee { get; set; }

        [Required(ErrorMessage = "Please Select Minimum Interest Fee Type.")]
        [DisplayName("Minimum Interest Fee Type")]
        public string InterestFeeType { get; set; }

        [DisplayName("Collateral Type")]
        public string CollateralType { get; set; }

        [DisplayName("Participant")]
        public int ParticipantId { get; set; }

        [DisplayName("Loan No")]
        public int? ParticipantLoanTypeId { get; set; }

        public string ParticipantLoanNo { get; set; }

        [DisplayName("Interest Calc Days")]
        public int? InterestCalcDays { get; set; }

        [DisplayName("Contract Date")]
        public DateTimeOffset? ContractDate { get; set; }

        [DisplayName("Settlement Date")]
        public DateTimeOffset? SettlementDate { get; set; }

        public DateTimeOffset? ApprovedDate { get; set; }

        public string SettlementDateDesc { get; set; }

        [DisplayName("Interest Due Date")]
        public DateTimeOffset? InterestDueDate { get; set; }

        public string InterestDueDateDesc { get; set; }

        [DisplayName("Maturity Date")]
        public DateTimeOffset? MaturityDate { get; set; }

        [DisplayName("Sub Loan No.")]
        public string SubLoanNo { get; set; }

        [DisplayName("Collection Days (F-13)")]
        public int? CollectionDays { get; set; }

        public int? CollectionDaysType { get; set; }

        [DisplayName("Collection Funds Rate (F-14)")]
        public decimal? CollectedFundsRate { get; set; }

        public int? CollectedFundsRateType { get; set; }

        public int? WorkFlowRuleId { get; set; }


        public SubLoanSetupDateModel SubLoanSetupSettlementDate { get; set; }
        public SubLoanSetupDateModel SubLoanInterestDueDate { get; set; }
        /// <summary>
        /// Left null by the constructor, unlike the two single date models above.
        /// </summary>
        public List<SubLoanSetupDateModel> SubLoanSetupDateList { get; set; }
        public EligibilityCriteriaModel EligibilityCriteria { get; set; }

        /// <summary>
        /// Errors carry no member names, so they apply to the whole model rather than to one field.
        /// One branch runs: Participation, Collateral, or any other type except Reserve, which gets
        /// no extra checks.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> validations = new List<ValidationResult>();
            if (this.SubLoanType == (int)GlobalEnums.SubLoanType.Participation)
            {
                if (this.ParticipantId == 0)
                {
                    validations.Add(new ValidationResult("Please Select Participant."));
                }
                // A nullable's ToString returns an empty string when it has no value, so this is a
                // null check.
                if (string.IsNullOrEmpty(this.SettlementDate.ToString()))
                {
                    validations.Add(new ValidationResult("Please Enter Settlement Date."));
                }
                if (string.IsNullOrEmpty(this.InterestDueDate.ToString()))
                {
                    validations.Add(new ValidationResult("Please Enter Interest Due Date."));
                }
                if (string.IsNullOrEmpty(this.MaturityDate.ToString()))
                {
                    validations.Add(new ValidationResult("Please Enter Maturity Date."));
                }
                // The same null test for a nullable int; 0 passes because its text is "0".
                if (string.IsNullOrEmpty(this.InterestCalcDays.ToString()))
                {
                    validations.Add(new ValidationResult("Please Select Interest Calc Days."));
                }
                if (string.IsNullOrEmpty(this.ContractDate.ToString()))
                {
                    validations.Add(new ValidationResult("Please Enter Contract Date."));
                }
            }
            else if (this.SubLoanType == (int)GlobalEnums.SubLoanType.Collateral)
            {
                if (string.IsNullOrEmpty(this.CollateralType))
                {
                    validations.Add(new ValidationResult("Please Enter Collateral Type."));
                }
            }
            else if (this.SubLoanType != (int)GlobalEnums.SubLoanType.Participation && this.SubLoanType != (int)GlobalEnums.SubLoanType.Reserve)
            {
                // A null value makes the < 0 comparison false instead of throwing, so the null
                // test is what catches it; 0 passes.
                if (this.CollectionDays < 0 || this.CollectionDays == null)
                {
                    validations.Add(new ValidationResult("Please Enter Collection Days."));
                }
                // Only null fails; a rate of 0 or a negative rate passes.
                if (this.CollectedFundsRate == null)
                {
                    validations.Add(new ValidationResult("Please Enter Collected Funds Rate."));
                }
            }

            return validations;
        }
    }
}

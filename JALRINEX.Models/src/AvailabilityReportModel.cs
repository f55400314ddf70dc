/*
 * Holds the rows and the filter for an availability report. AvailabilityReportListModel carries
 * one line per client, sub loan and date, with a display label on each column.
 * AvailabilityReportSearchModel carries the filter and, through IValidatableObject, rejects an As
 * of Date that is not the last day of its month. The search model's constructor presets that date
 * to the previous month's last day, so a fresh filter passes its own check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class AvailabilityReportListModel
    {
        public bool IsSelect { get; set; }
        public int? ClientId { get; set; }

        [DisplayName("ClientName (OA-1)")]
        public string ClientName { get; set; }

        public int SubLoanSetupId { get; set; }
        [DisplayName("Loan No (OA-2)")]
        public string SubLoanNo { get; set; }
        [DisplayName("Date (OA-3)")]
        public DateTimeOffset? Date { get; set; }
        [DisplayName("Collateral (OA-4)")]
        public decimal Sales { get; set; }
        [DisplayName("Gross Collections (OA-5)")]
        public decimal GrossCollections { get; set; }
        [DisplayName("Chargebacks (OA-16)")]
        public decimal Chargebacks { get; set; }
        [DisplayName("Collateral Balance (OA-6)")]
        public decimal CollateralBalance { get; set; }
        [DisplayName("InEligible Collateral (OA-7)")]
        public decimal InEligibleCollateral { get; set; }
        [DisplayName("Eligible Collateral (OA-8)")]
        public decimal EligibleCollateral { get; set; }
        [DisplayName("Advance Rate (OA-9)")]
        public decimal AdvanceRate { get; set; }
        [DisplayName("Maximum Funds Employed (OA-10)")]
        public decimal MaximumFundsEmployed { get; set; }
        [DisplayName("Advance and Fees (OA-11)")]
        public decimal AdvancesAndFees { get; set; }
        [DisplayName("Net Collections (OA-12)")]
        public decimal NetCollections { get; set; }
        [DisplayName("Funds Employed (OA-13)")]
        public decimal FundsEmployed { get; set; }
        [DisplayName("Availability / OverAdvance (OA-14)")]
        public decimal AvailabilityOrOverAdvance { get; set; }
        [DisplayName("Over Advance Fee (OA-15)")]
        public decimal OverAdvanceFee { get; set; }

        public int AccountExecutive { get; set; }
    }

    public class AvailabilityReportSearchModel : IValidatableObject
    {
        /// <summary>
        /// Takes the first day of the current month and steps back one day, which always lands on
        /// the previous month's last day and so satisfies Validate. The DateTime has unspecified
        /// kind, so the DateTimeOffset takes the local offset.
        /// </summary>
        public AvailabilityReportSearchModel()
        {
            DateTime firstDayOfMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            AsofDate = new DateTimeOffset(firstDayOfMonth.AddDays(-1));
        }

        [DisplayName("Client Name")]
        public int ClientId { get; set; }

        [DisplayName("As of Date")]
        public DateTimeOffset? AsofDate { get; set; }

        [DisplayName("Sub Loan No")]
        public int SubLoanSetupId { get; set; }

        [DisplayName("Account Executive")]
        public int AccountExecutive { get; set; }

        public bool getLookUps { get; set; }
        public string ReportType { get; set; }
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> errors = new List<ValidationResult>();
            // A null AsofDate gives an empty error list, so leaving the date unset is accepted.
            if (AsofDate.HasValue)
            {
                // The member name ties the error to the AsofDate property rather than to the whole
                // object.
                string[] errorField = { "AsofDate" };
                // Builds that month's last day from DaysInMonth. For an AsofDate in April this is
                // the 30th, and for February in a leap year it is the 29th.
                var EndDate = new DateTime(AsofDate.Value.Date.Year, AsofDate.Value.Date.Month, DateTime.DaysInMonth(AsofDate.Value.Date.Year, AsofDate.Value.Date.Month));
                // Compares only the date parts, so the time of day and the offset's clock time do
                // not matter.
                if (AsofDate.Value.Date != EndDate.Date)
                {
                    errors.Add(new ValidationResult("Please Select Month End Date for As of Date", errorField));
                }
            }
            return errors;
        }
    }
}

/*
 * Holds the client, sub loan and statement date used to look up an interest statement, and rejects
 * any date that is not the last day of its month.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class InterestStatementSearchModel : IValidatableObject
    {
        public InterestStatementSearchModel()
        {
            // Day 1 of the current month minus one day gives the last day of the previous month;
            // in January this rolls back into December of the year before.
            StatementDate = new DateTimeOffset(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1));
        }

        [DisplayName("Client Name")]
        [Range(1, int.MaxValue, ErrorMessage = "Please Select Client Name")]
        public int ClientId { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "Please Select Sub Loan No")]
        [DisplayName("Sub Loan No")]
        public int SubLoanSetupId { get; set; }

        [DisplayName("Statement Date")]
        [Required(ErrorMessage = "Please Select Statement Date")]
        public DateTimeOffset? StatementDate { get; set; }

        public string ReportType { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> validate = new List<ValidationResult>();

            // Reads StatementDate.Value, so it relies on a date being present, as Required asks.
            // For example, day 15 of a 30-day month is compared with day 30 and fails, while day
            // 30 passes whatever the time of day.
            var validStatementDate = new DateTime(StatementDate.Value.Date.Year, StatementDate.Value.Date.Month, DateTime.DaysInMonth(StatementDate.Value.Date.Year, StatementDate.Value.Date.Month));

            if (StatementDate.Value.Date != validStatementDate.Date)
            {
                validate.Add(new ValidationResult("Please Select Month End Date for Statement Date", new[] { "StatementDate" }));

            }

            return validate;
        }
    }
}

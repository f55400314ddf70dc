/*
 * Carries the search inputs for a surcharge report and checks that the chosen statement date is
 * the last day of its month. The constructor presets the date to the previous month end, so a
 * fresh model already passes that check. The Required attribute covers a missing date, and
 * Validate covers a date that is present but falls on the wrong day.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    public class SurchargeReportSearchModel : IValidatableObject
    {
        public SurchargeReportSearchModel()
        {
            //Default the Statement date to previous month end
            DateTime previousMonthEnd = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1);
            // Day 1 of the current month minus one day gives the previous month end; run on any
            // day in March, it yields the last day of February. An unspecified-kind DateTime
            // converts to DateTimeOffset with the local offset.
            StatementDate = ((DateTimeOffset)previousMonthEnd);
        }

        [DisplayName("Customer Name")]
        public string CustomerId { get; set; }
        [Required(ErrorMessage = "Please Select Statement Date")]
        [DisplayName("Statement Date")]
        public DateTimeOffset? StatementDate { get; set; }

        public bool getLookUps { get; set; }

        public string ReportType { get; set; }


        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> results = new List<ValidationResult>();

            if (StatementDate.HasValue)
            {
                var errorField = new string[] { "StatementDate" };
                // DaysInMonth gives the last day of the statement date's own month and accounts
                // for leap years; a date in April gives the 30th.
                var monthEnd = new DateTime(StatementDate.Value.Date.Year, StatementDate.Value.Date.Month, DateTime.DaysInMonth(StatementDate.Value.Date.Year, StatementDate.Value.Date.Month));

                // Only the calendar date is compared, so the time and offset parts are ignored. A
                // null date adds no error here.
                if (StatementDate.Value.Date != monthEnd.Date)
                {
                    // Naming StatementDate ties the message to that field rather than to the whole
                    // model.
                    results.Add(new ValidationResult("Please Select Month End Date for Statement Date", errorField));
                }
            }

            return results;
        }
    }
}

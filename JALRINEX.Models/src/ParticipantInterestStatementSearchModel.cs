/*
 * Search criteria for a participant interest statement: participant, client and sub loan must each
 * be chosen, and the statement date must be a month end. The constructor defaults that date to the
 * last day of the previous month, which Validate then accepts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ParticipantInterestStatementSearchModel : IValidatableObject
    {
        /// <summary>
        /// Steps back one day from the first of the current month: in any March that lands on the
        /// last day of February, the 28th or 29th. The DateTime becomes a DateTimeOffset using the
        /// local offset.
        /// </summary>
        public ParticipantInterestStatementSearchModel()
        {
            DateTime firstDayOfThisMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            DateTime lastDayOfLastMonth = firstDayOfThisMonth.AddDays(-1);
            StatementDate = lastDayOfLastMonth; 
        }

        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Participant")]
        [DisplayName("Participant")]
        public int ParticipantId { get; set; }

        [DisplayName("Client Name")]
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Client Name")]
        public int ClientId { get; set; }

        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Sub Loan No")]
        [DisplayName("Sub Loan No")]
        public int SubLoanSetupId { get; set; }

        [Required(ErrorMessage = "Please Select Statement Date")]
        [DisplayName("Statement Date")]
        public DateTimeOffset? StatementDate { get; set; }

        /// <summary>
        /// Range of interest dates the statement lines are read for.
        /// </summary>
        public DateTimeOffset? StartDate { get; set; }
        public DateTimeOffset? EndDate { get; set; }

        public string ReportType { get; set; }
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> errorlist = new List<ValidationResult>();
            string[] statementDateprop = { "StatementDate" };

            #region StatementDate Validation

            // Reads StatementDate.Value, so a null date throws here. DaysInMonth gives the month's
            // length: any April gives the 30th, so the 30th passes and the 15th adds the error.
            // Comparing Date parts ignores any time of day.
            DateTime lastDayOfMonth = new DateTime(StatementDate.Value.Date.Year, StatementDate.Value.Date.Month, DateTime.DaysInMonth(StatementDate.Value.Date.Year, StatementDate.Value.Date.Month));

            if (StatementDate.Value.Date != lastDayOfMonth)
            {
                errorlist.Add(new ValidationResult("Please Select Month End Date for Statement Date", statementDateprop));
            }
            #endregion

            return errorlist;
        }
    }
}

/*
 * Search criteria for the client transaction summary report; the result rows come back in
 * TransactionSummary. It implements IValidatableObject, so model validation calls Validate.
 * Validate allows only one way to pick the period: a start/end pair, a single month end, or a
 * month end range. Every month end date given must be the last day of its month. The constructor
 * sets defaults, including -1 for RecourseId and GroupCode and the current time for StartDate and
 * EndDate.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ClientTransactionSummarySearchModel : IValidatableObject
    {
        public ClientTransactionSummarySearchModel()
        {
            // RecourseId and GroupCode start at -1 rather than 0, so the default differs from an
            // id of 0.
            IncludeParticipants = true;
            RecourseId = -1;
            GroupCode = -1;
            // Because both dates start filled, a month end or month end range search passes
            // Validate only if StartDate and EndDate are cleared to null.
            this.StartDate = DateTime.Now;
            this.EndDate = DateTime.Now;
        }
        public string ClientName { get; set; }
        public string SubLoanNo { get; set; }
        [DisplayName("Client Name")]
        public int ClientId { get; set; }
        [DisplayName("Sub Loan Type")]
        public int SubLoanSetupId { get; set; }
        [DisplayName("Loan Type")]
        public int SubLoanType { get; set; }
        [DisplayName("Include Participants")]
        public bool IncludeParticipants { get; set; }
        [DisplayName("Participant")]
        public int ParticipantId { get; set; }
        [DisplayName("Start Date")]
        public DateTimeOffset? StartDate { get; set; }
        [DisplayName("End Date")]
        public DateTimeOffset? EndDate { get; set; }
        [DisplayName("Month End")]
        public DateTimeOffset? MonthEnd { get; set; }
        //Range
        [DisplayName("Month End Range")]
        public DateTimeOffset? MonthEndRange { get; set; }
        [DisplayName("To")]
        public DateTimeOffset? MonthEndTo { get; set; }
        //Recourse/NonRecourse
        [DisplayName("Recourse/NonRecourse")]
        public int RecourseId { get; set; }
        public bool GetLookUps { get; set; }
        public string ReportType { get; set; }
        [DisplayName("Group")]
        public int GroupCode { get; set; }

        public IEnumerable<ClientTransactionSummaryListModel> TransactionSummary { get; set; }

        /// <summary>
        /// Adds every failed rule to a list instead of stopping at the first one. A request can get
        /// one message from the MonthEnd block and more from the range block. An empty list means
        /// the period choice is valid.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> validationResults = new List<ValidationResult>();
            if (MonthEnd != null)
            {
                // Errors in this block carry the MonthEnd member name, so they appear beside that
                // field.
                List<string> propertyName = new List<string>() { "MonthEnd" };
                
                // Builds the last day of MonthEnd's month. For example, the 15th of a 30-day month
                // yields the 30th, so the dates differ and the first message is added; the 30th
                // itself passes. Comparing .Date ignores the time of day.
                DateTime LastDayofMonth = new DateTime(MonthEnd.Value.Date.Year, MonthEnd.Value.Date.Month,
                                            DateTime.DaysInMonth(MonthEnd.Value.Date.Year, MonthEnd.Value.Date.Month));
                if (MonthEnd.Value.Date != LastDayofMonth.Date)
                {
                    validationResults.Add(new ValidationResult("Please Select Month End Date for Month End", propertyName));
                }
                else if (StartDate != null || EndDate != null)
                {
                    validationResults.Add(new ValidationResult("Please Remove Start/End Date for Month End", propertyName));
                }
                else if (MonthEndRange != null || MonthEndTo != null)
                {
                    validationResults.Add(new ValidationResult("Please Select either Month End/Range", propertyName));
                }
            }
            // This block runs even if the MonthEnd block already added an error, so a MonthEnd set
            // together with a range can produce messages from both blocks.
            if (MonthEndRange != null || MonthEndTo != null)
            {
                if (StartDate != null || EndDate != null)
                {
                    // These messages carry no member name, so they are model-level errors, not
                    // tied to a field.
                    validationResults.Add(new ValidationResult("Please Remove Start/End Date for Month End Range Date"));
                }
                else if (MonthEndRange == null && MonthEndTo != null)
                {
                    validationResults.Add(new ValidationResult("Please Select Month End From Date"));
                }
                else if (MonthEndRange != null && MonthEndTo == null)
                {
                    validationResults.Add(new ValidationResult("Please Select Month End To Date "));
                }
                else
                {
                    // Reached only with both ends set. Each end gets the same last-day test as
                    // MonthEnd, From before To, and only the first failing end is reported.
                    DateTime MonthEndRangeLastDayofMonth = new DateTime(MonthEndRange.Value.Date.Year, MonthEndRange.Value.Date.Month,
                                           DateTime.DaysInMonth(MonthEndRange.Value.Date.Year, MonthEndRange.Value.Date.Month));
                    DateTime MonthEndToLastDayofMonth = new DateTime(MonthEndTo.Value.Date.Year, MonthEndTo.Value.Date.Month,
                           DateTime.DaysInMonth(MonthEndTo.Value.Date.Year, MonthEndTo.Value.Date.Month));
                    if(MonthEndRange.Value.Date != MonthEndRangeLastDayofMonth.Date)
                    {
                        List<string> propertyName = new List<string>() { "MonthEndRange" };
                        validationResults.Add(new ValidationResult("Please Select Month End Date for Month Range From Date", propertyName));
                    }
                    else if(MonthEndTo.Value.Date != MonthEndToLastDayofMonth.Date)
                    {
                        List<string> propertyName = new List<string>() { "MonthEndTo" };
                        validationResults.Add(new ValidationResult("Please Select Month End Date for Month End To Date", propertyName));
                    }
                }
            }

            return validationResults;
        }
    }
}

/*
 * Parameters for a client surcharge report whose as-of date must be a month end. The constructor
 * and Validate both fall back to the last day of the previous month.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ClientSurchargeReportModel : IValidatableObject
    {
        public ClientSurchargeReportModel()
        {
            // Taking the first of the current month and subtracting one day gives the previous
            // month end, so the default already passes Validate. The DateTime has Unspecified
            // kind, so DateTimeOffset applies the local offset.
            this.AsOfDate = new DateTimeOffset(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1));
            this.CustomerId = 0;
        }

        public int ClientId { get; set; }
        public int Customer { get; set; }
        [DisplayName("As Of Date")]
        public DateTimeOffset? AsOfDate { get; set; }

        [DisplayName("Customer")]
        public int CustomerId { get; set; }
        public string CustomerName { get; set; }

        public string GrossSales { get; set; }
        public string SurchargeAmount { get; set; }


        public string ReportType { get; set; }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> lstResults = new List<ValidationResult>();
            string[] fromDateMembers = new string[] { "AsOfDate" };
            // A null AsOfDate is replaced rather than rejected, so Validate changes the model as a
            // side effect.
            if (!this.AsOfDate.HasValue)
            {
                this.AsOfDate = new DateTimeOffset(new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddDays(-1));
            }
            // DaysInMonth gives the last day for that year and month, including leap Februaries.
            // In a 31-day month, the 30th fails and the 31st passes.
            DateTime monthEnd = new DateTime(this.AsOfDate.Value.Date.Year, this.AsOfDate.Value.Date.Month, DateTime.DaysInMonth(this.AsOfDate.Value.Date.Year, this.AsOfDate.Value.Date.Month));
            if (this.AsOfDate.Value.Date != monthEnd.Date)
            {
                lstResults.Add(new ValidationResult("Please Select Month End Date for As Of Date", fromDateMembers));
            }
            return lstResults;
        }

    }

}

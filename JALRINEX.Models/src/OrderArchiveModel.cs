/*
 * Carries the filters for an order archive search together with the matching OrderArchiveList, and
 * checks that the date range is in order. Every filter is optional. Validate only objects when
 * both dates are given and the start is later than the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class OrderArchiveModel:IValidatableObject
    {
        [DisplayName("Client Name")]
        public Int32 ClientId { get; set; }

        [DisplayName("Customer Name")]
        public string CustomerId { get; set; }
        [DisplayName("Customer No")]
        public string CustomerNo { get; set; }

        [DisplayName("Code")]
        public Int32 CodeId { get; set; }

        [DisplayName("Status")]
        public Int32 Status { get; set; }

        [DisplayName("Client Log No.")]
        public string ClientLogNo { get; set; }

        [DisplayName("PO No.")]
        public string PONumber { get; set; }

        [DisplayName("Start Date")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        public DateTimeOffset? StartDate { get; set; }

        [DisplayName("End Date")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        public DateTimeOffset? EndDate { get; set; }

        [DisplayName("Amount From")]
        public decimal? FromAmount { get; set; }

        [DisplayName("Amount To")]
        public decimal? ToAmount { get; set; }

        [DisplayName("ReCode")]
        public Int32 ReCode { get; set; }

        public string reportType { get; set; }
        public IEnumerable<OrderArchiveListModel> OrderArchiveList { get; set; }

        /// <summary>
        /// Comparing DateTimeOffset values compares instants, so offsets are taken into account and
        /// time of day counts; equal values pass. If only one date is set, nothing is checked. The
        /// error is attached to StartDate so it shows beside that field.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> errors = new List<ValidationResult>();
            string[] memberNamesStartDate = new[] { "StartDate" };

            if (StartDate != null && EndDate != null && StartDate > EndDate)  //sets a property about error messages, that can be shown together with other error messages.
            {
                errors.Add(new ValidationResult("Start Date must be lesser than End Date", memberNamesStartDate));
            }

            return errors;
        }
    }
}

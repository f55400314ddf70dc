/*
 * Form model for merging a duplicate customer into a primary one. It carries both customers' ids
 * and numbers, the chosen action and maintenance id, plus one customer's name, number, refactor
 * number and address.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class CustomerMergeModel : BaseModel
    {
        /// <summary>
        /// These ids are strings here, but CustomerMergeHistory stores them as nullable ints, so a
        /// value copied between the two needs parsing.
        /// </summary>
        [Display(Name = "Primary Customer")]
        public string PrimaryCustomerId { get; set; }
        [Display(Name = "Duplicate Customer")]
        public string DuplicateCustomerId { get; set; }

        public string PrimaryCustomerNo { get; set; }
        public string DuplicateCustomerNo { get; set; }
        [Display(Name = "Action")]
        public int ActionValue { get; set; }

        public int MaintenanceId { get; set; }

        public int CustomerId { get; set; }
        [DisplayName("Customer Name")]
        public string CustomerName { get; set; }
        [DisplayName("Customer Number")]
        public string CustomerNo { get; set; }
        [DisplayName("Refactor Customer No")]
        public string RefactorCustomerNo { get; set; }
        public string Address { get; set; }
    }
}

/*
 * Defines a loan type with its name, abbreviation and sub loan number, audit fields, and the set
 * of transactions that belong to it.
 */
namespace JALRINEX.Models
{
    using System;
    using System.Collections.Generic;
    
    public class LoanType : BaseEntity
    {
        /// <summary>
        /// The constructor starts Transactions as an empty HashSet, so items can be added at once
        /// without a null check.
        /// </summary>
        public LoanType()
        {
            this.Transactions = new HashSet<Transaction>();
        }
    
        public int Id { get; set; }
        public string Type { get; set; }
        public string TypeAbbreviation { get; set; }
        public string SubLoanNumber { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public int IsActive { get; set; }
    
        public virtual ICollection<Transaction> Transactions { get; set; }
    }
}

/*
 * A billing address for one customer-client relationship. It has its own DBA name and a flag
 * marking whether it is the master customer address.
 */
using System;

namespace JALRINEX.Models
{
    public class CustomerBillingInfo:BaseEntity
    {
        public int Id { get; set; }
        public int CustomerClientId { get; set; }
        public string CustomerDBA { get; set; }
        public bool IsMasterCustAddress { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string SuiteNo { get; set; }
        /// <summary>
        /// State and Province, and Zip and PostalCode, all exist side by side. Nothing here
        /// requires one of each pair or chooses which one to fill.
        /// </summary>
        public string Country { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string PostalCode { get; set; }
        public string Province { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual CustomerClientRelationship CustomerClientRelationship { get; set; }
    }
}

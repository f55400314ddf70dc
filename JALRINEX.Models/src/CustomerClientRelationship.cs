/*
 * Joins one customer to one client and carries a loan number and a customer-client code. It owns
 * that pair's billing addresses, setups, credit insurance entries and contacts.
 * CustomerBillingInfo and CustomerSetup point back to it through a CustomerClientRelationship
 * reference.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class CustomerClientRelationship:BaseEntity
    {
        /// <summary>
        /// The four collections start empty, so a new relationship can take children at once.
        /// ClientDetail and CustomerDetail stay null until they are assigned.
        /// </summary>
        public CustomerClientRelationship()
        {
            this.CustomerBillingInfoes = new HashSet<CustomerBillingInfo>();
            this.CustomerSetups = new HashSet<CustomerSetup>();
            this.CustomerClientCreditInsurances = new HashSet<CustomerClientCreditInsurance>();
            this.CustomerContacts = new HashSet<CustomerContact>();
        }
    
        public int Id { get; set; }
        public Nullable<int> ClientId { get; set; }
        public Nullable<int> CustomerId { get; set; }
        /// <summary>
        /// This is a nullable int, so a relationship may exist without a loan number.
        /// </summary>
        public Nullable<int> LoanNo { get; set; }
        public string CustClientCode { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual ClientDetail ClientDetail { get; set; }
        public virtual ICollection<CustomerBillingInfo> CustomerBillingInfoes { get; set; }
        public virtual CustomerDetail CustomerDetail { get; set; }
        public virtual ICollection<CustomerSetup> CustomerSetups { get; set; }
        public virtual ICollection<CustomerClientCreditInsurance> CustomerClientCreditInsurances { get; set; }
        public virtual ICollection<CustomerContact> CustomerContacts { get; set; }
    }
}

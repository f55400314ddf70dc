/*
 * The central customer record. It holds name, type, address and contact fields, a set of flags,
 * workflow and status fields, and ten collections of related rows such as line type history,
 * cleaned addresses, client relationships, notes, invoices, orders and cash entries. Several child
 * classes, including CustLineTypeHistory, CustomerCleanedAddress, CustomerNote and
 * CustomerClientRelationship, point back to it through a CustomerDetail reference. The class holds
 * data only.
 */
using System;
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class CustomerDetail:BaseEntity
    {
        /// <summary>
        /// All ten collections are created empty here, so a new customer can gather children
        /// without null checks. The public setters can still replace them later.
        /// </summary>
        public CustomerDetail()
        {
            this.CustLineTypeHistories = new HashSet<CustLineTypeHistory>();
            this.CustomerCleanedAddresses = new HashSet<CustomerCleanedAddress>();
            this.CustomerClientRelationships = new HashSet<CustomerClientRelationship>();
            this.CustomerNotes = new HashSet<CustomerNote>();
            this.Invoices = new HashSet<Invoice>();
            this.Orders = new HashSet<Order>();
            this.CustomerCreditInsurances = new HashSet<CustomerCreditInsurance>();
            this.ClientOnAccountCashes = new HashSet<ClientOnAccountCash>();
            this.ClientCashes = new HashSet<ClientCash>();
            this.ClientMaturityPayments = new HashSet<ClientMaturityPayment>();
        }
    
        public int Id { get; set; }
        public string CustomerName { get; set; }
        /// <summary>
        /// A plain int type code, with no navigation declared for it.
        /// </summary>
        public int CustomerType { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string SuiteNo { get; set; }
        public string Country { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Province { get; set; }
        public string Zip { get; set; }
        public string PostalCode { get; set; }
        public string WebSite { get; set; }
        public string Phone { get; set; }
        public Nullable<int> CountryCode { get; set; }
        public string Fax { get; set; }
        public string CustomerNo { get; set; }
        public bool IsEmail { get; set; }
        public bool IsDBA { get; set; }
        /// <summary>
        /// Unlike IsDBA and IsEmail this is nullable, so it has three states: true, false and
        /// unset.
        /// </summary>
        public Nullable<bool> IsClient { get; set; }
        /// <summary>
        /// A bare nullable id; what it refers to is not declared here.
        /// </summary>
        public Nullable<int> ReferenceId { get; set; }
        public Nullable<int> WorkFlowRuleId { get; set; }
        public string StatusDesc { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// IsActive and IsArchive are separate flags, and this class lets both be true at once.
        /// </summary>
        public bool IsArchive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public Nullable<System.DateTimeOffset> YearEstablished { get; set; }
    
        public virtual ICollection<CustLineTypeHistory> CustLineTypeHistories { get; set; }
        public virtual ICollection<CustomerCleanedAddress> CustomerCleanedAddresses { get; set; }
        public virtual ICollection<CustomerClientRelationship> CustomerClientRelationships { get; set; }
        public virtual ICollection<CustomerNote> CustomerNotes { get; set; }
        public virtual ICollection<Invoice> Invoices { get; set; }
        public virtual ICollection<Order> Orders { get; set; }
        public virtual ICollection<CustomerCreditInsurance> CustomerCreditInsurances { get; set; }
        public virtual ICollection<ClientOnAccountCash> ClientOnAccountCashes { get; set; }
        public virtual ICollection<ClientCash> ClientCashes { get; set; }
        public virtual ICollection<ClientMaturityPayment> ClientMaturityPayments { get; set; }
    }
}

/*
 * Central client entity holding company and contact data, numeric Source, UnderWriter and BDO
 * references, archive state, and audit and approval timestamps. It also has ten navigation
 * collections: transfers, user and customer relationships, corporate and owner info, participants,
 * pricing, transactions and orders. The constructor gives each collection an empty HashSet, so a
 * new client can take child rows before it is saved.
 */
namespace JALRINEX.Models
{
    using System;
    using System.Collections.Generic;

    public class ClientDetail : BaseEntity
    {
        public ClientDetail()
        {
            this.ClientTransfers = new HashSet<ClientTransfer>();
            this.ClientUserRelationships = new HashSet<ClientUserRelationship>();
            this.CorporateInfoes = new HashSet<CorporateInfo>();
            this.CustomerClientRelationships = new HashSet<CustomerClientRelationship>();
            this.ParticipantMaintenances = new HashSet<ParticipantMaintenance>();
            this.ParticipantTransfers = new HashSet<ParticipantTransfer>();
            this.Pricings = new HashSet<Pricing>();
            this.Transactions = new HashSet<Transaction>();
            this.Orders = new HashSet<Order>();
            this.OwnerInfoes = new HashSet<OwnerInfo>();
        }

        public int Id { get; set; }
        /// <summary>
        /// Company and contact fields are free strings with no length or format checks in this
        /// class.
        /// </summary>
        public string CompanyName { get; set; }
        public string ContactName { get; set; }
        public string Designation { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string Website { get; set; }
        public string CompanyDesc { get; set; }
        /// <summary>
        /// Source, UnderWriter and BDO are plain ints, not navigation properties, so the related
        /// rows must be looked up separately. The BDO entity itself links to Source by SourceId.
        /// </summary>
        public int Source { get; set; }
        public int UnderWriter { get; set; }
        public int BDO { get; set; }
        public bool IsArchive { get; set; }
        public string ArchiveNotes { get; set; }
        /// <summary>
        /// Optional workflow link, the same shape as WorkFlowRuleId on ClientChargeBack and
        /// ClientFunding.
        /// </summary>
        public Nullable<int> WorkFlowRuleId { get; set; }
        public bool IsNotEmail { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        /// <summary>
        /// Set independently of UnderwriterClearedOn below. Both are nullable, and this class sets
        /// neither.
        /// </summary>
        public Nullable<System.DateTimeOffset> ApprovedDate { get; set; }
        /// <summary>
        /// Set when phase II (underwriter clearance) approves the client; null until then.
        /// </summary>
        public Nullable<System.DateTimeOffset> UnderwriterClearedOn { get; set; }

        public virtual ICollection<ClientTransfer> ClientTransfers { get; set; }
        public virtual ICollection<ClientUserRelationship> ClientUserRelationships { get; set; }
        public virtual ICollection<CorporateInfo> CorporateInfoes { get; set; }
        public virtual ICollection<CustomerClientRelationship> CustomerClientRelationships { get; set; }
        public virtual ICollection<ParticipantMaintenance> ParticipantMaintenances { get; set; }
        public virtual ICollection<ParticipantTransfer> ParticipantTransfers { get; set; }
        public virtual ICollection<Pricing> Pricings { get; set; }
        public virtual ICollection<Transaction> Transactions { get; set; }
        public virtual ICollection<Order> Orders { get; set; }
        public virtual ICollection<OwnerInfo> OwnerInfoes { get; set; }
    }
}

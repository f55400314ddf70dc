/*
 * Entity for a bank relationship. It holds a type id and value, bank name and address, routing and
 * account numbers, payment type, a documents string, a workflow rule link, an active flag, and
 * audit and approval stamps.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class BankRelationship : BaseEntity
    {
        public int Id { get; set; }
        public int BankRelationShipTypeId { get; set; }
        public int BankRelationShipTypeValue { get; set; }
        public string BankName { get; set; }
        public string StreetAddress { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string State { get; set; }
        public Nullable<long> ABARouting { get; set; }
        public string CreditTo { get; set; }
        public string AccountNumber { get; set; }
        public Nullable<int> PaymentType { get; set; }
        public string BankRelationshipDocuments { get; set; }
        public Nullable<int> WorkFlowRuleId { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        /// <summary>
        /// ApprovedBy and ApprovedOn are nullable, so a record can be stored before any approval is
        /// recorded.
        /// </summary>
        public Nullable<Int32> ApprovedBy { get; set; }
        public Nullable<DateTimeOffset> ApprovedOn { get; set; }

        public virtual BankRelationshipType BankRelationshipType { get; set; }
    }
}

/*
 * Entity for a contact person, optionally linked to a customer-client relationship and to a
 * customer id, with phone, fax, extension, email, an active flag and audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class CustomerContact : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> CustomerClientId { get; set; }
        public Nullable<int> CustomerId { get; set; }
        public string ContactName { get; set; }
        public string ContactTitle { get; set; }
        public string Phone { get; set; }
        public Nullable<int> CountryCode { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// IsEmail and IsActive are plain bools that default to false, while CountryCode is
        /// nullable and Phone, Ext and Fax are free-form strings.
        /// </summary>
        public bool IsEmail { get; set; }
        public string Fax { get; set; }
        public string Ext { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }

        public virtual CustomerClientRelationship CustomerClientRelationship { get; set; }
    }
}

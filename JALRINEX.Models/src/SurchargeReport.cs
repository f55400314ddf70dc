/*
 * Entity for one stored surcharge row keyed to a relationship, a customer, a client and a sub-loan
 * setup. It holds a date, gross, discount and net amounts, and customer and client surcharge
 * percentages and amounts. Every field besides Id is nullable, so readers must handle missing
 * values.
 */
using System;

namespace JALRINEX.Models
{ 
    public class SurchargeReport:BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> Relationshipid { get; set; }
        public Nullable<int> CustomerId { get; set; }
        public Nullable<int> ClientId { get; set; }
        public Nullable<int> Subloansetupid { get; set; }
        public Nullable<System.DateTimeOffset> SurchargeDate { get; set; }
        public Nullable<decimal> GrossAmount { get; set; }
        public Nullable<decimal> DiscountAmount { get; set; }
        public Nullable<decimal> NetAmount { get; set; }
        public Nullable<decimal> CustomerSurchargePercentage { get; set; }
        public Nullable<decimal> CustomerSurchargeAmount { get; set; }
        public Nullable<decimal> ClientSurchargePercentage { get; set; }
        public Nullable<decimal> ClientSurchargeAmount { get; set; }
    }
}

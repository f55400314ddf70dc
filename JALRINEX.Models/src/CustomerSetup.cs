/*
 * Setup values for one customer-client pair: a terms id, concentration, credit limit and credit
 * notes, plus NOA sent and confirmed dates with notes. It is tied to a CustomerClientRelationship.
 */
using System;

namespace JALRINEX.Models
{
    public class CustomerSetup:BaseEntity
    {
        public int Id { get; set; }
        public int CustomerClientId { get; set; }
        public Nullable<int> TermsId { get; set; }
        public Nullable<decimal> Concentration { get; set; }
        public string CreditNotes { get; set; }
        public Nullable<decimal> CreditLimit { get; set; }
        /// <summary>
        /// These are two independent dates, and nothing here requires the confirmed date to come
        /// after the sent date.
        /// </summary>
        public Nullable<System.DateTimeOffset> NOASentDate { get; set; }
        public Nullable<System.DateTimeOffset> NOAConfirmedDate { get; set; }
        public string NOANotes { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }

        public virtual CustomerClientRelationship CustomerClientRelationship { get; set; }
    }
}

/*
 * Holds a customer's credit setup for a client: terms, concentration, credit limit, and NOA sent
 * and confirmed dates with their notes. No validation attributes apply. The nullable amounts and
 * dates stay null when left blank, while Terms falls back to 0.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class MasterCustomerSetupModel : BaseModel
    {
        public int Id { get; set; }

        public int CustomerClientId { get; set; }

        [DisplayName("Terms(CR-35)")]
        public int Terms { get; set; }

        [DisplayName("Concentration %(CR-36)")]
        public decimal? Concentration { get; set; }

        [DisplayName("Credit Limit(CR-37)")]
        public decimal? CreditLimit { get; set; }

        [DisplayName("Credit Notes(CR-38)")]
        public string CreditNotes { get; set; }

        [DisplayName("NOA Sent(CR-39)")]
        public DateTimeOffset? NOASentDate { get; set; }

        [DisplayName("NOA Confirmed(CR-40)")]
        public DateTimeOffset? NOAConfirmedDate { get; set; }

        [DisplayName("NOA Notes(CR-41)")]
        public string NOANotes { get; set; }

    }
}

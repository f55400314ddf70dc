/*
 * Holds a client's contact list with two email flags. The flags are named in negated form, but
 * their labels, Y/N Email and Credit Email, do not show which way true points.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientContactSetupModel
    {
        [DisplayName("Y/N Email")]
        public bool IsNotEmail { get; set; }
        public IEnumerable<ClientContactLiteModel> ClientContact { get; set; }
        [DisplayName("Credit Email")]
        public bool IsNotCreditEmail { get; set; }
    }
}

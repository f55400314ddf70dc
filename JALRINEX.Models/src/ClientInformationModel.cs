/*
 * Gathers a client's header fields (name, code, types, UCC dates, first fund date) together with
 * the related bank, document and menu-access models. The constructor creates the bank
 * relationship, document and menu-access objects so that they are never null on a new instance.
 * BankRelationShipLite and BankRelationShipList stay null until a caller assigns them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ClientInformationModel : BaseModel
    {
        public ClientInformationModel()
        {
            BankRelationship = new BankRelationshipModel();
            Documents = new DocumentModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }
        public int clientId { get; set; }

        [DisplayName("Client Name (H-1)")]
        public string ClientName { get; set; }

        [DisplayName("Client Code (H-2)")]
        public string ClientCode { get; set; }

        [DisplayName("Client Type (H-3)")]
        public string ClientType { get; set; }

        [DisplayName("Loan Type (H-4)")]
        public string LoanType { get; set; }

        /// <summary>
        /// UCC dates are nullable DateTimeOffset values, but the first fund date just below is kept
        /// as a string.
        /// </summary>
        [DisplayName("UCC Date (H-5)")]
        public DateTimeOffset? UCCDate { get; set; }

        [DisplayName("UCC Expiration Date(H-6)")]
        public DateTimeOffset? UCCExpirationDate { get; set; }

        [DisplayName("1st Fund Date(H-7)")]
        public string FundDate { get; set; }

        public BankRelationshipModel BankRelationship { get; set; }

        public BankRelationShipLiteModel BankRelationShipLite { get; set; }

        public DocumentModel Documents { get; set; }

        public IEnumerable<BankRelationshipModel> BankRelationShipList { get; set; }

        public MenuAccessLiteModel MenuAccessLite { get; set; }
    }
}

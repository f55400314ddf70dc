/*
 * Holds the full detail of one assignment: identifiers, status, creator, amount totals, and nested
 * document grid, client aging and menu-access models, which the constructor creates so none starts
 * null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    public class AssignmentDetailModel
    {
        public AssignmentDetailModel()
        {
            Document = new DocumentGridModel();
            ClientAgingReport = new ClientAgingModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }

        public Int32 AssignmentId { get; set; }

        public int ClientId { get; set; }
        
        public string ClientName { get; set; }

        public string AssignmentNumber { get; set; }

        public DateTimeOffset? AssignmentDate { get; set; }

        /// <summary>
        /// MultilineText makes MVC editor helpers render the notes as a multi-line text area.
        /// </summary>
        [DataType(DataType.MultilineText)]
        public string Notes { get; set; }

        /// <summary>
        /// These amounts are non-nullable decimals, so a missing value reads as 0, not null;
        /// nothing here checks that the sums agree with TotalAmount.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public decimal InvoiceSum { get; set; }
        public decimal EligibleSum { get; set; }
        public decimal InEligibleSum { get; set; }
        public decimal CreditMemoSum { get; set; }
        public int StatusId { get; set; }
        
        public string StatusName { get; set; }

        public int CreatedBy { get; set; }

        public string CreatedByName { get; set; }

        public DocumentGridModel Document { get; set; }

        public ClientAgingModel ClientAgingReport { get; set; }

        public MenuAccessLiteModel MenuAccessLite { get; set; }
    }
}

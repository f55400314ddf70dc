/*
 * Bundles a participant maintenance record with its documents, invoices, short-pay percentage and
 * sub loan type. There is no constructor, so the collections stay null until assigned.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace JALRINEX.Models
{
    public class ParticipantMaintenanceSetupModel 
    {
       

        public ParticipantMaintenance ParticipantMaintenance { get; set; }

        public IEnumerable<Document> Documents { get; set; }

        public IEnumerable<Invoice> Invoices { get; set; }

        public decimal ShortPayPercentage { get; set; }

        public int SubLoanType { get; set; }
    }
}

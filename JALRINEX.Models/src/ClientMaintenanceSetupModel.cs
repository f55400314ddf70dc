/*
 * Carries a maintenance record with its documents, invoices and sub-loan values. The constructor
 * creates Notes so it is never null on a new instance.
 */
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ClientMaintenanceSetupModel
    {
        public ClientMaintenanceSetupModel()
        {
            Notes = new NotesHistory();
        }
        public ClientMaintenance ClientMaintenance { get; set; }
        public IEnumerable<Document> Documents { get; set; }
        public IEnumerable<Invoice> Invoices { get; set; }

        public decimal ShortPayPercentage { get; set; }
        public int SubLoanType { get; set; }
        public NotesHistory Notes { get; set; }
    }
}

/*
 * Carries one assignment awaiting approval. It holds a summary row whose labels pair each field
 * with an AQ code, plus nested document grid, assignment detail and client aging models that the
 * constructor creates.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class AssignmentApprovalModel : SearchDetail
    {
        public AssignmentApprovalModel()
        {
            // AssignmentDetail builds its own Document and ClientAgingReport, so those are
            // separate instances from the ones set here; filling one does not fill the other.
            Document = new DocumentGridModel();
            AssignmentDetail = new AssignmentDetailModel();
            ClientAgingReport = new ClientAgingModel();
        }

        public Int32 AssignmentId { get; set; }

        [DisplayName("Client Name (AQ-1)")]
        public string ClientName { get; set; }

        [DisplayName("Assignment No. (AQ-2)")]
        public string AssignmentNumber { get; set; }

        /// <summary>
        /// The MM/dd/yyyy format shows only the date part, in edit fields as well, so time and
        /// offset are not displayed.
        /// </summary>
        [DisplayName("AssignmentDate (AQ-3)")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:MM/dd/yyyy}")]
        public DateTimeOffset? AssignmentDate { get; set; }

        [DisplayName("Assignment Total (AQ-4)")]
        public decimal TotalAmount { get; set; }

        [DisplayName("StatusId (AQ-5)")]
        public int StatusId { get; set; }
        
        [DisplayName("Status (AQ-5)")]
        public string StatusName { get; set; }

        [DisplayName("Account Executive (AQ-6)")]
        public string AccountExecutive { get; set; }

        public DocumentGridModel Document { get; set; }

        public AssignmentDetailModel AssignmentDetail { get; set; }

        public ClientAgingModel ClientAgingReport { get; set; }
    }
}

/*
 * Describes one row of a contingent liability list: a selection checkbox, client, beneficiary,
 * control number, dates, amounts, creator and notes, plus a document model. The constructor
 * creates ContingentDocument, so it is never null on a new row.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ContingentLiabilityQueueModel : SearchDetail
    {
        public ContingentLiabilityQueueModel()
        {
            this.ContingentDocument = new DocumentModel();
        }
        public int Id { get; set; }
        public int? MaintenanceId { get; set; }

        /// <summary>
        /// IsSelect backs the "Select" column and starts false.
        /// </summary>
        [DisplayName("Select")]
        public bool IsSelect { get; set; }

        [DisplayName("Client Name (CM-1)")]
        public String ClientName { get; set; }

        [DisplayName("Beneficiary (CM-46)")]
        public string Beneficiary { get; set; }

        [DisplayName("Control Number (CM-45)")]
        public string ControlNumber { get; set; }

        [DisplayName("Issue Date	(CM-49)")]
        public DateTimeOffset? IssueDate { get; set; }

        [DisplayName("Expiration Date (CM-50)")]
        public DateTimeOffset? ExpirationDate { get; set; }

        [DisplayName("Liability Amount (CM-47)")]
        public decimal? LiabilityAmount { get; set; }

        [DisplayName("Total Fee (CM-54)")]
        public decimal? TotalFee { get; set; }
        /// <summary>
        /// CreatedBy holds the user id, and CreatedByName holds the name shown under "Created By".
        /// </summary>
        public int? CreatedBy { get; set; }

        [DisplayName("Created By")]
        public string CreatedByName { get; set; }
        /// <summary>
        /// Notes has no display name, while Notestring is the one headed "Notes".
        /// </summary>
        public string Notes { get; set; }

        [DisplayName("Notes")]
        public string Notestring { get; set; }

        [DisplayName("Contingent Document")]
        public string ViewDocuments { get; set; }
        public DocumentModel ContingentDocument { get; set; }
    }
}

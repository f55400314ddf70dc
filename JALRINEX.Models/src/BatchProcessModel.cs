/*
 * Describes one batch run: its type, source file and client group, record count and total amount,
 * status, start and end times, who started it, and a result message.
 */
namespace JALRINEX.Models
{
    using System;
    using System.ComponentModel;

    public class BatchProcessModel
    {

        public BatchProcessModel()
        {
            // IsProcess is a nullable bool, so without this it would start as null; a new batch
            // starts as false.
            IsProcess = false;
        }

        public int Id { get; set; }
        public int BatchTypeId { get; set; }
        public string FileName { get; set; }
        public string GroupClientNo { get; set; }

        [DisplayName("Record Count")]
        public int? RecordCount { get; set; }
        /// <summary>
        /// Not nullable, so a batch with no amount set reads as 0 rather than null.
        /// </summary>
        public decimal TotalAmount { get; set; }

        [DisplayName("Status")]
        public string Status { get; set; }

        public bool? IsProcess { get; set; }
        public DateTimeOffset? DateOfExtract { get; set; }

        [DisplayName("Started On")]
        public DateTimeOffset? StartedDate { get; set; }

        /// <summary>
        /// Display text for the starter, kept next to the numeric StartedBy id.
        /// </summary>
        [DisplayName("Started By")]
        public string startedByName { get; set; }
        public int? StartedBy { get; set; }


        [DisplayName("End On")]
        public DateTimeOffset? EndDate { get; set; }
        public string ProcessMessage { get; set; }

    }
}

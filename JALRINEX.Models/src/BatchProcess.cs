/*
 * Entity row recording one batch file run: its BatchType, the file name, whether it was processed
 * and the resulting message, plus record count, total amount, extract date and start and end
 * times. BatchTypeId is nullable, so a row can exist with no linked BatchType.
 */
namespace JALRINEX.Models
{
    using System;

    public class BatchProcess : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> BatchTypeId { get; set; }
        public string FileName { get; set; }
        public bool IsProcess { get; set; }
        public string ProcessMessage { get; set; }
        public string GroupClientNo { get; set; }
        public Nullable<int> RecordCount { get; set; }
        public Nullable<decimal> TotalAmount { get; set; }
        public Nullable<System.DateTimeOffset> DateOfExtract { get; set; }
        public Nullable<System.DateTimeOffset> StartedDate { get; set; }
        public Nullable<int> StartedBy { get; set; }
        public Nullable<System.DateTimeOffset> EndDate { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual BatchType BatchType { get; set; }

    }
}

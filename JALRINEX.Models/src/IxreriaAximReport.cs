/*
 * Entity row storing one document's bytes in FileData, with its file name and description.
 * IsIXRERIA is nullable, so a row can be left unmarked, while CreatedOn is required.
 */
namespace JALRINEX.Models
{
    using System;

    public class IxreriaAximReport : BaseEntity
    {
        public int Id { get; set; }
        public bool? IsIXRERIA { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public byte[] FileData { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    }
}

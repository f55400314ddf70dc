/*
 * A stored file with its name, description, raw bytes and a type id, plus a DocumentType reference
 * and audit fields.
 */
using System;

namespace JALRINEX.Models
{
    public class Document:BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> DocumentTypeId { get; set; }
        public Nullable<int> DocumentTypeValue { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// The whole file content sits in this array, and it may be null.
        /// </summary>
        public byte[] FileData { get; set; }
        public bool IsActive { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual DocumentType DocumentType { get; set; }
    }
    
}

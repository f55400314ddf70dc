/*
 * Records one note as text tagged by nullable TypeId and TypeValue numbers, with audit fields and
 * a NotesType object whose NotesHistories collection can also hold this note.
 */
namespace JALRINEX.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class NotesHistory : BaseEntity
    {
        public long Id { get; set; }
        public Nullable<int> TypeId { get; set; }
        public Nullable<int> TypeValue { get; set; }
        public string Notes { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public virtual NotesType NotesType { get; set; }
    }
}

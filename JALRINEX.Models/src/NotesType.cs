/*
 * Defines a notes category by name, with an active flag, audit fields and the collection of
 * NotesHistory records under it.
 */
namespace JALRINEX.Models
{
    using System;
    using System.Collections.Generic;
    
    public class NotesType : BaseEntity
    {
        /// <summary>
        /// NotesHistories starts as an empty HashSet, so adding a note never needs a null check
        /// first.
        /// </summary>
        public NotesType()
        {
            this.NotesHistories = new HashSet<NotesHistory>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual ICollection<NotesHistory> NotesHistories { get; set; }
    }
}

/*
 * Entity row tying an underwriter record to a user id, with nullable creation and modification
 * audit fields and no active flag.
 */
namespace JALRINEX.Models
{
    using System;

    public partial class UnderWriter : BaseEntity
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    }
}

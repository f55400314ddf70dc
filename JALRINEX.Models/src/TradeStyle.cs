/*
 * Entity row for a named trade style, optionally tied to a corporate record through a nullable id,
 * with active flag and creation and modification audit fields.
 */
namespace JALRINEX.Models
{
    using System;
    
    public partial class TradeStyle : BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> CorporateId { get; set; }
        public string TradeStyleName { get; set; }
        public bool IsActive { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    }
}

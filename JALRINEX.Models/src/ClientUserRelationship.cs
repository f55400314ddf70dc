/*
 * Links one client to one user by id, with references to both sides.
 */
using System;

namespace JALRINEX.Models
{
    public class ClientUserRelationship:BaseEntity
    {
        public int Id { get; set; }
        public Nullable<int> ClientId { get; set; }
        public Nullable<int> UserId { get; set; }
        /// <summary>
        /// These are not nullable, so unset values read 0 and the DateTimeOffset default.
        /// </summary>
        public int CreatedBy { get; set; }
        public System.DateTimeOffset CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    
        public virtual ClientDetail ClientDetail { get; set; }
        public virtual User User { get; set; }
    }
}

/*
 * Entity row for an application user: login name, password, contact details, a user type, an
 * optional client link and group, an active flag, and audit fields that include the last login
 * update time. The constructor starts both navigation collections as empty sets, so client
 * relationships and customer notes can be added at once.
 */
namespace JALRINEX.Models
{
    using System;
    using System.Collections.Generic;

    public partial class User : BaseEntity
    {
        public User()
        {
            this.ClientUserRelationships = new HashSet<ClientUserRelationship>();
            this.CustomerNotes = new HashSet<CustomerNote>();
        }

        public int Id { get; set; }
        public int UserType { get; set; }
        public Nullable<int> ClientId { get; set; }
        /// <summary>
        /// Nullable bool gives three states, and null is kept distinct from false.
        /// </summary>
        public Nullable<bool> IsOwner { get; set; }
        public Nullable<int> ContactOwnerId { get; set; }
        public string LoginName { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// GroupId is a nullable long, unlike the int ids beside it.
        /// </summary>
        public Nullable<long> GroupId { get; set; }
        public string Phone { get; set; }
        public string Extn { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public Nullable<System.DateTimeOffset> LastLoginUpdateDate { get; set; }

        public virtual ICollection<ClientUserRelationship> ClientUserRelationships { get; set; }
        public virtual ICollection<CustomerNote> CustomerNotes { get; set; }
    }
}

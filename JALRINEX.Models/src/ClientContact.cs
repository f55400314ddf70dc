/*
 * Entity row for one person at a client, keyed by a required ClientId, with name parts, title,
 * phone and email. The flags IsEmail, IsClientLogin and IsCreditEmail are separate bools beside
 * IsActive, and no navigation property links back to the client.
 */
namespace JALRINEX.Models
{
    using System;

    public class ClientContact: BaseEntity
    {
        public int Id { get; set; }
        public int ClientId { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Title { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public bool IsEmail { get; set; }
        public bool IsClientLogin { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }
        public bool IsCreditEmail { get; set; } 
    }
}

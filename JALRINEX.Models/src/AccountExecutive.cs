/*
 * Entity record that ties an account executive to a user through UserId, with nullable stamps for
 * who created and last modified it, and when.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class AccountExecutive : BaseEntity
    {
        public int Id { get; set; }

        public int UserId { get; set; }

   
        public Nullable<int> CreatedBy { get; set; }

        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }

        public Nullable<int> ModifiedBy { get; set; }
        
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
    }
}

using System;

namespace JALRINEX.Models
{
    /// <summary>
    /// Lookup row for a postal code. IsActive is a nullable int here rather than a bool, so a
    /// filter must compare it with a number.
    /// </summary>
    public class PostalCode: BaseEntity
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Postal Code
        /// </summary>
        public string Postal_Code { get; set; }

        /// <summary>
        /// IsActive
        /// </summary>
        public Nullable<int> IsActive { get; set; }

        /// <summary>
        /// CreatedOn
        /// </summary>
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        
    }

}

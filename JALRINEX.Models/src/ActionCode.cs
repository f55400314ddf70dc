/*
 * Entity for a named action code with an active flag and nullable audit stamps. It can be tied to
 * a reason code and a status.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ActionCode : BaseEntity
    {
        public int Id { get; set; }
        public  string CodeName { get; set; }
        /// <summary>
        /// ReasonCodeId and StatusId are nullable, so an action code can be saved with neither set.
        /// ReasonCode holds the related reason code object.
        /// </summary>
        public Nullable<int> ReasonCodeId { get; set; }
        public Nullable<int> StatusId { get; set; }
        public Nullable<int> CreatedBy { get; set; }
        public Nullable<System.DateTimeOffset> CreatedOn { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTimeOffset> ModifiedOn { get; set; }
        public bool IsActive { get; set; }

        public virtual ReasonCodes ReasonCode { get; set; }
    }
}

/*
 * Records a user's previous password value along with who stored it and when.
 */
using System;

namespace JALRINEX.Models
{
	public class UserPasswordHistory : BaseEntity
    {
		public int Id { get; set; }
		public int? UserId { get; set; }
		public string OldPassword { get; set; }
		public int? CreatedBy { get; set; }
		public DateTimeOffset? CreatedOn { get; set; }
    }
}

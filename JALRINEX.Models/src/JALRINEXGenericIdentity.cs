/*
 * Extends GenericIdentity with a numeric UserId, set in the constructor beside the base name.
 */
using System.Security.Principal;

namespace JALRINEX.Models
{
    public class JALRINEXGenericIdentity : GenericIdentity
    {
        public int UserId { get; set; }
        public JALRINEXGenericIdentity(int userId, string userName)
            : base(userName)
        {
            UserId = userId;
        }
    }
}

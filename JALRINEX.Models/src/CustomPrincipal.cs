/*
 * A principal carrying the signed-in user's ids, names, roles and menu access. Identity is set
 * only by the string constructor, which leaves MenuAccessList null; the parameterless constructor
 * creates MenuAccessList but leaves Identity null.
 */
using System;
using System.Linq;
using System.Security.Principal;

namespace JALRINEX.Models
{
    public class CustomPrincipal : IPrincipal
    {
        public IIdentity Identity
        {
            get;
            private set;
        }
        public CustomPrincipal()
        {
            MenuAccessList = new MenuAccessParentModel();
        }
        public CustomPrincipal(string Username)
        {
            this.Identity = new GenericIdentity(Username);
        }
         public int UserId { get; set; }
        public int ClientId { get; set; }
        public string Name { get; set; }
        public string ClientName { get; set; }
        public string Email { get; set; }
        public string ClientNo { get; set; }
        public string[] Roles { get; set; }
        public bool IsInRole(string role)
        {
            // This matches when any stored role is a substring of the argument: with Roles
            // {"Admin"}, IsInRole("SuperAdmin") is true. Roles must be non-null, or Any throws.
            if (Roles.Any(r => role.Contains(r)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public MenuAccessParentModel MenuAccessList { get; set; }
    }
}

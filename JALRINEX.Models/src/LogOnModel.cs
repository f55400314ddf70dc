/*
 * Holds a signed-in user's identity, roles, client link and menu access. The constructor creates
 * MenuAccessList so it is not null on a new instance, while userMFADetail stays null until it is
 * assigned.
 */
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class LogOnModel
    {
        public LogOnModel()
        {
            this.MenuAccessList = new MenuAccessParentModel();
        }

        public int Id { get; set; }

        public int ClientId { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }        

        public string[] Roles { get; set; }

        public string ClientNo { get; set; }
        public string ClientName { get; set; }

        public string Password { get; set; }

        public bool IsActive { get; set; }

        public MenuAccessParentModel MenuAccessList { get; set; }

        public UserMFADetail userMFADetail { get; set; }
    }
}

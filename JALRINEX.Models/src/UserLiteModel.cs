using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    /// <summary>
    /// A user as the user screens show it. UserName holds the user's LoginName.
    /// </summary>
    public class UserLiteModel : BaseModel
    {
        public int Id { get; set; }

        [DisplayName("Name")]
        public string Name { get; set; }

        [DisplayName("User Name")]
        public string UserName { get; set; }

        public string Password { get; set; }

        [DisplayName("Email")]
        public string Email { get; set; }

        [DisplayName("Phone")]
        public string Phone { get; set; }

        [DisplayName("Extn")]
        public string Extn { get; set; }

        public DateTimeOffset? LastLoginUpdateDate { get; set; }
    }
}

/*
 * Describes a user by id, name, username and email, plus a nullable GroupId and a ModuleType from
 * GlobalEnums.
 */
using System.Web;
using static JALRINEX.Models.GlobalEnums;

namespace JALRINEX.Models
{
    public class UserInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public long? GroupId { get; set; }
        public ModuleType ModuleType { get; set; }
    }
}

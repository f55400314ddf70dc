/*
 * Checks through an Entity Framework DbContext whether any User row has a Name exactly equal to
 * the given value.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Linq;

namespace JALRINEX.Business
{

    public class UserValidation : IUserValidation
    {
        public DbContext Entities { get; set; }


        public UserValidation(DbContext entities)
		{
            Entities = entities;
        }

        public bool DoesUserExist(string userName)
        {
            return Entities.Set<User>().Any(user => user.Name.Equals(userName));
        }

        public DbContext Context
        {
            get;
            set;
        }
    }
}

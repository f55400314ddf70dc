/*
 * Exposes a settable DbContext alongside a user existence check by name.
 */
using System.Data.Entity;
using System.Web;
using JALRINEX.Repository;
using JALRINEX.Repository.Repository;

namespace JALRINEX.Business
{
    public interface IUserValidation
    {
        DbContext Entities
        {
            get;
            set;
        }
        bool DoesUserExist(string userName);
    }
}

/*
 * Declares storage of UserMFADetail records keyed by int, with UpdateMFA overloaded to take either
 * a user id or a whole User.
 */
using JALRINEX.Models;
using System.Data.Entity;

namespace JALRINEX.Repository
{
    public interface IClientLoginMFARepository : IRepository<UserMFADetail, int>
    {
        void UpdateMFA(int userId);
        UserMFADetail GetMFAList(int userId);
        void UpdateMFA(User user);
        void insertMFADetails(User user);
    }    
}

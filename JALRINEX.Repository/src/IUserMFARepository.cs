/*
 * Int-keyed UserMFADetail repository that adds fetch, insert and update of MFA details; the
 * updates take either a user id or a User.
 */
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IUserMFARepository : IRepository<UserMFADetail, int>
    {
        void updateMFA(int userId);

        UserMFADetail getMFAList(int userId);

        void insertMFADetails(User user);
        void UpdateMFA(User user);
    }
}

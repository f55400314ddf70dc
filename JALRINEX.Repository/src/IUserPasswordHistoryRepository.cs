using JALRINEX.Models;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Password history for reuse checks.
    /// </summary>
    public interface IUserPasswordHistoryRepository : IRepository<UserPasswordHistory, int>
    {
        /// <summary>
        /// Takes only the new password; no user id is passed.
        /// </summary>
        bool IsUsedPassword(string newPass);
        void InsertPasswordHistory(UserPasswordHistory history);
    }
}

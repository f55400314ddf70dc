using JALRINEX.Models;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Password history for reuse checks.
    /// </summary>
    public interface IUserPasswordHistoryRepository : IRepository<UserPasswordHistory, int>
    {
        /// <summary>
        /// Whether the user has already used the new password.
        /// </summary>
        bool IsUsedPassword(int userId, string newPass);
        void InsertPasswordHistory(UserPasswordHistory history);
    }
}

/*
 * Int-keyed User repository for login, account and password management. It exposes its Entity
 * Framework DbContext as a settable property. It checks and fetches users by login name with or
 * without a password, by email or by id. It also changes and resets passwords, and deletes users
 * by a list of ids or by login name.
 */
using JALRINEX.Models;
using System.Collections.Generic;
using System.Data.Entity;

namespace JALRINEX.Repository
{
    public interface IUserAuthorityRepository : IRepository<User, int>
    {
        DbContext Entities { get; set; }

        IEnumerable<BaseLookup> getUsersLookUp();

        bool DoesUserExist(string loginName);

        bool DoesUserExist(string loginName, string password);

        User GetLoginUser(string loginName, string password);

        User GetUserByEmail(string emailId);

        ResponseModel ChangePassword(ChangePasswordModel changePassword);

        void UpdateUser(UserLiteModel userLite);

        void Save(User user);

        List<User> GetUserList();

        List<User> GetClientUsers();

        /// <summary>
        /// This GetUserByEmail overload also takes an id and returns a bool, unlike the overload
        /// that returns a User.
        /// </summary>
        bool GetUserByEmail(int id, string emailId);

        bool GetUserByName(int id, string name);

        User GetUserDetailById(int id);

        void deleteUserList(DeleteBaseModel userIds);

        UserContactEmailModel ResetLoginPassword(UserPasswordModel model);

        void deleteUserByLogin(string loginName);

        User GetUserByLoginId(string loginName);
    }
}

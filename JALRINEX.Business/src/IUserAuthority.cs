/*
 * Declares user account operations on top of IBusiness. It covers user lookups and lists split
 * into all, client and admin groups, existence checks by login name with or without a password,
 * and login reads. It also covers saving, password change and reset, deletion by ids or by login
 * name, and an MFA update by user id.
 */
using System.Collections.Generic;
using System.Web.Configuration;
using AutoMapper;
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public interface IUserAuthority : IBusiness
    {
        IEnumerable<BaseLookup> getUsersLookUp();
        List<UserLiteModel> GetUsers();
        bool DoesUserExist(string loginName);
        UserLiteModel GetLoggedInUser(string loginName, string password);      
        bool DoesUserExist(string loginName, string password);
        UserLiteModel GetUser(string emailId);
        ResponseModel ChangePassword(ChangePasswordModel changePassword);
        void UpdateUser(UserLiteModel userLite);
        IEnumerable<BaseLookup> GetUsersForLookup();

        ResponseModel Save(UserLiteModel userLiteModel);
        List<UserLiteModel> GetUserList();
        List<UserLiteModel> GetClientUsers();
        List<UserLiteModel> GetAdminUsers();
        UserLiteModel GetUserDetail(int id);
        /// <summary>
        /// Returns a LogOnModel, whereas GetLoggedInUser returns a UserLiteModel for the same login
        /// name and password inputs.
        /// </summary>
        LogOnModel GetLoginUser(string loginName, string password);
        ResponseModel deleteUserList(DeleteBaseModel userIds);
        ResponseModel deleteUserByLogin(string name);

        ResponseModel updateMFA(int userId);
        ResponseModel ResetLoginPassword(UserPasswordModel model);
        LogOnModel GetUserByLoginId(string loginName);
    }
}

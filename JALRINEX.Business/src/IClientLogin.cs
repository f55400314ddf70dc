/*
 * Extends IBusiness with client login operations: fetching users by name and password, by login
 * name or by user id, listing a client's online users, deleting logins, and resetting or changing
 * passwords.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface IClientLogin : IBusiness
    {
        LogOnModel GetLoginUser(string loginName, string password);

        ResultModel GetOnlineUser(int clientId);

        ResponseModel DeleteClientLogin(int[] Ids);

        ResponseModel ResetLoginPassword(ClientLoginModel model);

        List<LogOnModel> GetUsersByLoginId(string loginName);

        ResponseModel DeleteUserByLogin(string name);

        LogOnModel GetClientUserDetail(int userId);

        ResponseModel ClientChangePassword(ChangePasswordModel changePassword);
    }
}

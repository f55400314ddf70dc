/*
 * Declares the contract for client login User records: sign-in lookup by name and password, bulk
 * login creation from contact email setup, listing per client, deletion, password reset and
 * change.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IClientLoginRepository : IRepository<User, int>
    {
        /// <summary>
        /// Client contact and owner info repositories are settable properties the caller assigns
        /// for the implementation to use.
        /// </summary>
        IClientContactRepository ClientContactRepository { set; get; }
        IOwnerInfoRepository OwnerInfoRepository { set; get; }

        LogOnModel GetLoginUser(string loginName, string password);
        /// <summary>
        /// Creation and reset return ClientContactEmailModel values, while deletion and password
        /// change return ResponseModel instead.
        /// </summary>
        List<ClientContactEmailModel> CreateClientLogin(IEnumerable<ContactEmailSetupModel> emailModel);
        List<ClientLoginModel> GetOnlineUser(int clientId);
        ResponseModel DeleteClientLogin(int[] Ids);
        ClientContactEmailModel ResetLoginPassword(ClientLoginModel model);
        List<User> GetUsersByLoginId(string loginName);
        void DeleteUserByLogin(string loginName);
        LogOnModel GetClientUserDetail(int userId);
        ResponseModel ClientChangePassword(ChangePasswordModel changePassword);
    }
}

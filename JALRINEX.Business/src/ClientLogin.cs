/*
 * Wraps the client-login repository for client sign-in. It looks up client users and tags each one
 * found with the single role "Client". It forwards deletes and password changes unchanged, and
 * turns a password reset into a user-facing message. Repository results pass back through this
 * class with only the role added or a response model built around them. ClientDetail is used only
 * by GetOnlineUser. The email service is created per call when a reset returns a result.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class ClientLogin : BaseBusiness, IClientLogin
    {
        public IClientLoginRepository Repository
        {
            get;
            set;
        }

        public IClientContactRepository ClientContactRepository
        {
            get;
            set;
        }

        public IOwnerInfoRepository OwnerInfoRepository
        {
            get;
            set;
        }

        public IClientDetail ClientDetail
        {
            get;
            set;
        }
        public IClientLoginMFA ClientLoginMFA
        {
            get;
            set;
        }

        /// <summary>
        /// Full constructor. It hands the contact and owner repositories to the login repository
        /// itself rather than storing them on this object, so this class's own
        /// ClientContactRepository and OwnerInfoRepository properties stay unset.
        /// </summary>
        public ClientLogin(IClientLoginRepository repository, IClientContactRepository clientContactRepository, IOwnerInfoRepository ownerInfoRepository, IClientDetail clientDetail, IClientLoginMFA clientLoginMFA)
        {
            Repository = repository;
            repository.ClientContactRepository = clientContactRepository;
            repository.OwnerInfoRepository = ownerInfoRepository;
            ClientDetail = clientDetail;
            ClientLoginMFA = clientLoginMFA;
        }
        /// <summary>
        /// Lighter constructor that leaves ClientDetail unset. GetOnlineUser dereferences
        /// ClientDetail, so it needs an instance built with the full constructor.
        /// </summary>
        public ClientLogin(IClientLoginRepository repository, IClientLoginMFA clientLoginMFA)
        {
            Repository = repository;
            ClientLoginMFA = clientLoginMFA;
        }
        public LogOnModel GetLoginUser(string loginName, string password)
        {
            // A null repository result is returned as is; only a found user gets the Client role.
            var loginuser = Repository.GetLoginUser(loginName, password);
            if (loginuser != null)
            {
                loginuser.Roles = new[] { "Client" };
            }
            return loginuser;
        }
        public Models.ResultModel GetOnlineUser(int clientId)
        {
            return new ResultModel { Data = Repository.GetOnlineUser(clientId), ClientName = ClientDetail.GetClientNamewithNo(clientId) };
        }
        public ResponseModel DeleteClientLogin(int[] Ids)
        {
            return Repository.DeleteClientLogin(Ids);
        }
        public ResponseModel ClientChangePassword(Models.ChangePasswordModel changePassword)
        {
            return Repository.ClientChangePassword(changePassword);
        }
        public ResponseModel ResetLoginPassword(Models.ClientLoginModel model)
        {
            var success = Repository.ResetLoginPassword(model);
            // The notification email goes out whenever the repository returns a result, before its
            // Message is looked at.
            if (success != null)
            {
                var emailServices = new JALRINEX.Business.Common.EmailServices();
                emailServices.SendClientLoginChangeNotification(success);
            }
            // A non-null Message from the repository is reported as an already-used password with
            // Status 0; otherwise the response has Status 1 and the online-access resource text.
            if (success.Message != null)
            {
                return new Models.ResponseModel { Id = 0, Message = "It looks like you've already used that password. Please try a different one.", Status = 0 };
            }
            return new Models.ResponseModel { Id = 0, Message = JALRINEXResources.ContactOnlineAccess, Status = 1 };
        }
        public List<LogOnModel> GetUsersByLoginId(string loginName)
        {
            List<User> userlist = Repository.GetUsersByLoginId(loginName);
            // A null list from the repository yields null rather than an empty list. Each found
            // user is mapped with the Client role, its stored password and no MFA details.
            if (userlist != null)
            {
                List<LogOnModel> adminUser = userlist.Select(item =>
                                   new LogOnModel
                                   {
                                       Id = item.Id,
                                       Name = item.Name,
                                       Email = item.Email,
                                       Roles = new[] { "Client" },
                                       Password = item.Password,
                                       userMFADetail = null
                                   }).ToList();
                return adminUser;
            }
            return null;
        }

        public Models.ResponseModel DeleteUserByLogin(string name)
        {
            // The success response is built without checking any result from the repository call.
            Repository.DeleteUserByLogin(name);
            return new Models.ResponseModel { Id = 0, Message = "User " + JALRINEXResources.Deleted, Status = 1 };
        }

        public LogOnModel GetClientUserDetail(int userId)
        {
            var loginuser = Repository.GetClientUserDetail(userId);
            if (loginuser != null)
            {
                loginuser.Roles = new[] { "Client" };
            }
            return loginuser;

        }
    }
}

/*
 * Business layer for admin users. It reads users from the user-authority repository, projects them
 * into lite or log-on models, and checks name and email uniqueness on save. When a user is found
 * for sign-in, it attaches MFA details from a second repository. A new user gets an MFA record and
 * a credentials email right after it is first stored. GetUsers and the lookup built on it list
 * users of type 1, and both log-on methods tag users with the single role "Admin".
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class UserAuthority : BaseBusiness, IUserAuthority
    {
        public IUserAuthorityRepository Repository { get; set; }
        public IUserMFARepository MFARepository { get; set; }

        public UserAuthority(IUserAuthorityRepository repository, IUserMFARepository mfaRepository)
        {
            Repository = repository;
            MFARepository = mfaRepository;
        }

        public IEnumerable<BaseLookup> getUsersLookUp()
        {
            return Repository.getUsersLookUp();
        }

        public List<UserLiteModel> GetUsers()
        {
            // Only users whose UserType is 1 are listed; LoginName is exposed as UserName.
            return Repository.Get().Where(x => x.UserType == 1).Select(x => new UserLiteModel
            {
                Id = x.Id,
                Email = x.Email,
                Extn = x.Extn,
                Phone = x.Phone,
                UserName = x.LoginName,
                Name = x.Name,
                IsActive = x.IsActive
            }).ToList();
        }

        public UserLiteModel GetLoggedInUser(string loginName, string password)
        {
            var loginUser = Repository.GetLoginUser(loginName, password);
            return EntityMapper.Map(loginUser);
        }

        public bool DoesUserExist(string loginName)
        {
            return Repository.DoesUserExist(loginName);
        }
        public UserLiteModel GetUser(string emailId)
        {
            var user = Repository.GetUserByEmail(emailId);
            return EntityMapper.Map(user);
        }
        public ResponseModel ChangePassword(ChangePasswordModel changePassword)
        {
            return Repository.ChangePassword(changePassword);
        }

        public void UpdateUser(UserLiteModel userLite)
        {
            Repository.UpdateUser(userLite);
        }
        public bool DoesUserExist(string loginName, string password)
        {
            return Repository.DoesUserExist(loginName, password);
        }

        public IEnumerable<BaseLookup> GetUsersForLookup()
        {
            // Built on GetUsers, so it holds only active type-1 users. The id becomes the string
            // value, and entries are sorted by name.
            return GetUsers().Where(x => x.IsActive).Select(user => new BaseLookup
            {
                text = user.Name,
                value = Convert.ToString(user.Id)
            }).OrderBy(x => x.text).ToList();
        }

        public ResponseModel Save(UserLiteModel userLiteModel)
        {
            // The incoming Id is kept so the new-user steps below run only when the caller sent Id
            // 0.
            var userId = userLiteModel.Id;
            // The user name is checked before the email, so a clash on both reports only the name.
            // Each check gets the user's Id along with the value.
            if (Repository.GetUserByName(userLiteModel.Id, userLiteModel.UserName))
            {
                return (new ResponseModel { Id = 0, Message = JALRINEXResources.UserNameExists, Status = 0 });
            }
            if (Repository.GetUserByEmail(userLiteModel.Id, userLiteModel.Email))
            {
                return (new ResponseModel { Id = 0, Message = JALRINEXResources.EmailExists, Status = 0 });
            }

            var modelUser = EntityMapper.Map(userLiteModel);
            // Every save marks the user active, so saving an existing inactive user makes it
            // active again.
            modelUser.IsActive = true;
            Repository.Save(modelUser);

            if (userId == 0)
            {
                // For a new user, MFA details are inserted for the stored entity. The user name,
                // plain password, name and email from the request are then mailed out.
                MFARepository.insertMFADetails(modelUser);
                var obj = new
                {
                    UserId = userLiteModel.UserName,
                    Password = userLiteModel.Password,
                    RecipientsName = userLiteModel.Name,
                    Email = userLiteModel.Email
                };
                var emailServices = new JALRINEX.Business.Common.EmailServices();
                emailServices.SendUserCredentialsEmail(obj);

            }
            // The response carries the incoming Id, so a new user answers with Id 0 and the Saved
            // text.
            return (new ResponseModel { Id = userLiteModel.Id, Message = "User Details " + (userLiteModel.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = 1 });
        }

        public List<UserLiteModel> GetUserList()
        {
            // ActiveText is the string form of IsActive. Ordering it descending puts "True" before
            // "False", so active users are listed first.
            return Repository.GetUserList().Select(user => new UserLiteModel
            {
                Id = user.Id,
                Name = user.Name,
                Email = user.Email,
                UserName = user.LoginName,
                Phone = user.Phone,
                Extn = user.Extn,
                IsActive = user.IsActive,
                ActiveText = user.IsActive == false ? "False" : "True",
                LastLoginUpdateDate = user.LastLoginUpdateDate
            }).OrderByDescending(x => x.ActiveText).ToList();
        }
        public List<UserLiteModel> GetClientUsers()
        {
            // Same projection and ordering as GetUserList, drawn from the repository's client-user
            // query.
            return Repository.GetClientUsers().Select(user => new UserLiteModel
            {
                Id = user.Id,
                Name = user.Name,
                Email = user.Email,
                UserName = user.LoginName,
                Phone = user.Phone,
                Extn = user.Extn,
                IsActive = user.IsActive,
                ActiveText = user.IsActive == false ? "False" : "True",
                LastLoginUpdateDate = user.LastLoginUpdateDate
            }).OrderByDescending(x => x.ActiveText).ToList();
        }

        public List<UserLiteModel> GetAdminUsers()
        {
            // Keeps only inactive users and never returns their stored password. The first
            // projection reads just the password length and ToList ends the query; the length then
            // becomes a mask of asterisks, so an 8-character password shows as "********".
            return Repository.GetUserList().Where(user => user.IsActive == false).Select(user => new
            {
                user.Id,
                user.Name,
                user.LoginName,
                PasswordLength = user.Password.Length
            }).ToList().Select(user => new
            {
                user.Id,
                user.Name,
                user.LoginName,
                Password = new string('*', user.PasswordLength)
            }).Select(user => new UserLiteModel
            {
                Id = user.Id,
                Name = user.Name,
                UserName = user.LoginName,
                Password = user.Password
            }).OrderByDescending(x => x.ActiveText).ToList();
        }

        public UserLiteModel GetUserDetail(int id)
        {
            return EntityMapper.Map(Repository.GetUserDetailById(id));
        }

        public Models.LogOnModel GetLoginUser(string loginName, string password)
        {

            // MFA details are read only when a user matches, and no match returns null. The model
            // gets the Admin role and no password.
            var loginUser = Repository.GetLoginUser(loginName, password);
            UserMFADetail UserMFADetail = null;
            if (loginUser != null)
            {
                UserMFADetail = MFARepository.getMFAList(loginUser.Id);
            }
            if (loginUser != null)
            {
                return new Models.LogOnModel
                {
                    Id = loginUser.Id,
                    Name = loginUser.Name,
                    Email = loginUser.Email,
                    Roles = new[] { "Admin" },
                    userMFADetail = UserMFADetail
                };
            }
            return null;
        }

        public LogOnModel GetUserByLoginId(string loginName)
        {
            // Same as GetLoginUser, but the user is found by login name alone and the stored
            // password is copied into the result.
            var loginUser = Repository.GetUserByLoginId(loginName);
            UserMFADetail UserMFADetail = null;
            if (loginUser != null)
            {
                UserMFADetail = MFARepository.getMFAList(loginUser.Id);
            }
            if (loginUser != null)
            {
                return new Models.LogOnModel
                {
                    Id = loginUser.Id,
                    Name = loginUser.Name,
                    Email = loginUser.Email,
                    Roles = new[] { "Admin" },
                    Password = loginUser.Password,
                    userMFADetail = UserMFADetail
                };
            }
            return null;
        }

        public ResponseModel deleteUserList(Models.DeleteBaseModel userIds)
        {
            // The success response is returned without looking at any result of the delete.
            Repository.deleteUserList(userIds);
            return new ResponseModel { Id = 0, Message = "User " + JALRINEXResources.Deleted, Status = 1 };
        }

        public ResponseModel ResetLoginPassword(Models.UserPasswordModel model)
        {
            var success = Repository.ResetLoginPassword(model);
            // Any non-null Message from the repository is reported as an already-used password
            // with Status 0; otherwise the response has Status 1 and the admin-access resource
            // text.
            if (success.Message != null)
            {
                return new Models.ResponseModel { Id = 0, Message = "It looks like you've already used that password. Please try a different one.", Status = 0 };
            }
            return new Models.ResponseModel { Id = 0, Message = JALRINEXResources.ContactAdminUserAccess, Status = 1 };
        }

        public ResponseModel deleteUserByLogin(string name)
        {
            Repository.deleteUserByLogin(name);
            return new Models.ResponseModel { Id = 0, Message = "User " + JALRINEXResources.Deleted, Status = 1 };
        }

        public Models.ResponseModel updateMFA(int userId)
        {
            // A fixed Status 1 response is returned after the MFA update, whatever the repository
            // did.
            MFARepository.updateMFA(userId);
            return new Models.ResponseModel { Id = 0, Message = "User " + JALRINEXResources.Deleted, Status = 1 };
        }
    }
}

/*
 * Data access for User accounts: lookups, credential checks, password change and reset, profile
 * updates and deactivation. Every member works through the one JALRINEXEntities context created in
 * the constructor. Writes open a UnitOfWork over that same context, call the base Update or
 * Create, then SaveChanges. After a password is written, the injected history repository records
 * it, and a reset also asks the MFA repository to create MFA details when the user has none. Most
 * queries filter on UserType 1; ResetLoginPassword and GetClientUsers also accept 2, while Save,
 * GetUserDetailById and both delete methods apply no type filter here.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity.SqlServer;
using System.Data;
using System.Data.Entity;
using System.Runtime.CompilerServices;


namespace JALRINEX.Repository
{
    public class UserAuthorityRepository : EntityFrameworkRepository<User, int>, IUserAuthorityRepository
    {
        /// <summary>
        /// The constructor assigns this same instance to the inherited DbContext, so both refer to
        /// one context until this property is reassigned.
        /// </summary>
        public System.Data.Entity.DbContext Entities { get; set; }

        public IUserMFARepository UserMFARepository { get; set; }

        public IUserPasswordHistoryRepository UserPasswordHistoryRepository { get; set; }

        public UserAuthorityRepository(IUserMFARepository userMFARepository, IUserPasswordHistoryRepository userPasswordHistoryRepository)
        {
            // Each repository instance gets its own context, shared with the inherited DbContext
            // on the next line, so rows read through Entities belong to the context each
            // UnitOfWork here is built on.
            Entities = new JALRINEXEntities();
            DbContext = Entities;
            this.UserMFARepository = userMFARepository;
            this.UserPasswordHistoryRepository = userPasswordHistoryRepository;
        }

        public IEnumerable<BaseLookup> getUsersLookUp()
        {
            // Returns active UserType 1 users as text/value pairs ordered by name.
            // SqlFunctions.StringConvert has no int overload, hence the decimal? cast. It
            // right-aligns into a padded field, so Id 42 comes back as "        42" and Trim
            // yields "42". The query is deferred and runs when enumerated, so the context must
            // still be alive then.
            var result = Entities.Set<User>().Where(a => a.IsActive == true && a.UserType == 1)
                .Select(a => new BaseLookup()
                {
                    text = a.Name,
                    value = SqlFunctions.StringConvert((decimal?)a.Id).Trim()
                }).OrderBy(x => x.text);
            return result;
        }

        public bool DoesUserExist(string loginName)
        {
            // Matches on login name only, without IsActive, so a deactivated account still counts
            // as existing. Equals is translated to SQL equality, so case rules follow the database
            // collation.
            var result = Entities.Set<User>()
                    .Any(x => x.LoginName.Equals(loginName) && x.UserType == 1);
            return result;
        }

        public User GetLoginUser(string loginName, string password)
        {
            // Login name, password, UserType 1 and IsActive must all hold. Null comes back when
            // any of them fails, including for an inactive account with correct credentials.
            var existingUser = Entities.Set<User>()
                    .FirstOrDefault(x => x.LoginName.Equals(loginName) && x.Password.Equals(password) && x.UserType == 1 && x.IsActive == true);
            if (existingUser != null)
            {
                return existingUser;
            }
            return null;
        }

        public User GetUserByLoginId(string loginName)
        {
            // Same filter as GetLoginUser without the password test; returns null for unknown or
            // inactive logins.
            var existingUser = Entities.Set<User>()
                    .FirstOrDefault(x => x.LoginName.Equals(loginName) && x.UserType == 1 && x.IsActive == true);

            return existingUser;
        }

        public User GetUserByEmail(string emailId)
        {
            // There is no IsActive filter. When several UserType 1 rows share an email, whichever
            // row the database returns first is used.
            var existingUser = Entities.Set<User>()
                    .FirstOrDefault(x => x.Email.Equals(emailId) && x.UserType == 1);
            return existingUser;
        }

        public ResponseModel ChangePassword(ChangePasswordModel changePassword)
        {
            ResponseModel response = new ResponseModel();
            // The PasswordHistory lookup is for the proposed new password, so the reuse check
            // below needs no second query.
            var existingUser = Entities.Set<User>()
                    .FirstOrDefault(x => x.Id.Equals(changePassword.Id) && x.UserType == 1);


            var PasswordHistory = Entities.Set<UserPasswordHistory>().FirstOrDefault(x => x.UserId == changePassword.Id && x.OldPassword.Equals(changePassword.NewPassword));

            // The checks run in this order, and the first failure returns Status 0, Id 0 and its
            // message: wrong old password, new equal to current, new equal to the login name or
            // display name, new found in history.
            if (existingUser.Password != changePassword.OldPassword)
            {
                response.Id = 0;
                response.Message = "Invalid old password.";
                response.Status = 0;
                return response;
            }

            if (changePassword.NewPassword == existingUser.Password)
            {
                response.Id = 0;
                response.Message = "Old password and new password should not same.";
                response.Status = 0;
                return response;
            }

            if (changePassword.NewPassword == existingUser.LoginName || changePassword.NewPassword == existingUser.Name)
            {
                response.Id = 0;
                response.Message = "Password should not be same as Name/User Id.";
                response.Status = 0;
                return response;
            }

            if (PasswordHistory != null)
            {
                response.Id = 0;
                response.Message = "It looks like you've already used that password. Please try a different one.";
                response.Status = 0;
                return response;
            }

            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                existingUser.Password = changePassword.NewPassword;
                existingUser.LastLoginUpdateDate = DateTimeOffset.Now;
                base.Update(existingUser, true);
                unitOfWork.SaveChanges();
                // Built after the assignment above, so OldPassword holds the password just set.
                // For example, changing A to B stores B, and a later attempt to change back to B
                // is caught by the history lookup.
                UserPasswordHistory passwordHistory = new UserPasswordHistory
                {
                    OldPassword = existingUser.Password,
                    UserId = existingUser.Id
                };
                UserPasswordHistoryRepository.InsertPasswordHistory(passwordHistory);
            }
            // Success returns Status 1 and echoes the requested id.
            response.Id = changePassword.Id;
            response.Message = "Password Changed Successfully";
            response.Status = 1;
            return response;
        }


        public void UpdateUser(UserLiteModel userLite)
        {
            // Finds the account by the incoming email, so Email cannot change through this method:
            // the value written back is the one that matched. No match leaves the database
            // untouched.
            var existingUser = Entities.Set<User>()
                    .FirstOrDefault(x => x.Email.Equals(userLite.Email) && x.UserType == 1);
            if (existingUser != null && existingUser.Id > 0)
            {
                using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
                {
                    existingUser.LoginName = userLite.UserName;
                    existingUser.Name = userLite.Name;
                    existingUser.Email = userLite.Email;
                    existingUser.Phone = userLite.Phone;
                    existingUser.Extn = userLite.Extn;

                    base.Update(existingUser, true);
                    unitOfWork.SaveChanges();
                }
            }
        }

        public bool DoesUserExist(string loginName, string password)
        {
            // Checks credentials without IsActive, unlike GetLoginUser, so it returns true for a
            // deactivated account whose name and password match.
            var existingUser = Entities.Set<User>()
                    .Any(x => x.LoginName.Equals(loginName) && x.Password.Equals(password) && x.UserType == 1);

            return existingUser;
        }
        public void Save(User userModel)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {

                // An Id above zero updates only the five contact fields of the stored row and
                // leaves password, IsActive and UserType as stored. Any other Id inserts userModel
                // as given.
                if (userModel != null && userModel.Id > 0)
                {
                    var existingUser = Entities.Set<User>().FirstOrDefault(x => x.Id == userModel.Id);
                    existingUser.LoginName = userModel.LoginName;
                    existingUser.Name = userModel.Name;
                    existingUser.Email = userModel.Email;
                    existingUser.Phone = userModel.Phone;
                    existingUser.Extn = userModel.Extn;
                    base.Update(existingUser, true);
                }
                else
                {
                    base.Create(userModel);
                }
                unitOfWork.SaveChanges();
            }
        }

        public UserContactEmailModel ResetLoginPassword(UserPasswordModel model)
        {
            UserContactEmailModel model1 = new UserContactEmailModel();

            // The history check runs before any write, so a reused password returns Status 0 and
            // nothing is changed.
            var passwordHistory = Entities.Set<UserPasswordHistory>().FirstOrDefault(x => x.UserId == model.Id && x.OldPassword.Equals(model.NewPassword));
            if (passwordHistory != null)
            {
                model1.Id = 0;
                model1.Message = "It looks like you've already used that password. Please try a different one.";
                model1.Status = 0;
                return model1;
            }

            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                // Accepts UserType 1 or 2 and also reactivates the account by setting IsActive.
                var userLogin = Entities.Set<User>().Where(user => user.Id == model.Id && (user.UserType == 1 || user.UserType == 2)).FirstOrDefault();
                userLogin.Password = model.NewPassword;
                userLogin.IsActive = true;
                userLogin.LastLoginUpdateDate = DateTimeOffset.Now;
                base.Update(userLogin, true);
                // For UserType 2, ContactOwnerId is matched against both ClientContact and
                // OwnerInfo ids, and each match gets IsClientLogin set and saved at once. These
                // saves go through the same context that tracks userLogin, so the first one also
                // writes the pending password change.
                if (userLogin.UserType == 2)
                {
                    var existingContact = Entities.Set<ClientContact>().Where(clientContact => userLogin.ContactOwnerId == clientContact.Id).FirstOrDefault();
                    if (existingContact != null)
                    {
                        existingContact.IsClientLogin = true;
                        Entities.SaveChanges();
                    }

                    var existingOwner = Entities.Set<OwnerInfo>().Where(ownerInfo => ownerInfo.Id == userLogin.ContactOwnerId).FirstOrDefault();
                    if (existingOwner != null)
                    {
                        existingOwner.IsClientLogin = true;
                        Entities.SaveChanges();
                    }
                }
                // After this save, MFA details are created only when the user has no UserMFADetail
                // row, so a repeated reset keeps existing MFA data.
                unitOfWork.SaveChanges();

                //check what's already available in the DB
                var mfaDB = Entities.Set<UserMFADetail>().Where(mfa => mfa.UserId == userLogin.Id).FirstOrDefault();


                if (mfaDB == null)
                {
                    UserMFARepository.insertMFADetails(userLogin);
                }
                // As in ChangePassword, the history row stores the password just set.
                UserPasswordHistory passwordHistory1 = new UserPasswordHistory
                {
                    OldPassword = userLogin.Password,
                    UserId = userLogin.Id
                };
                UserPasswordHistoryRepository.InsertPasswordHistory(passwordHistory1);

                // On success the model is returned as constructed, with none of its fields set
                // here; only the rejection path sets Status and Message.
                return model1;
            }
        }

        public List<User> GetUserList()
        {
            // UserType 1 only, active or not, materialized as a list.
            return Get().Where(x => x.UserType == 1).ToList();
        }

        public List<User> GetClientUsers()
        {
            // UserType 1 and 2 together, active or not.
            return Get().Where(x => x.UserType == 1 || x.UserType == 2).ToList();

        }

        public bool GetUserByEmail(int id, string emailId)
        {
            // With id 0, every UserType 1 row is checked; otherwise the row with that id is
            // excluded. For id 5, an email held only by user 5 gives false, and one also held by
            // user 9 gives true. There is no IsActive filter, so deactivated users still hold
            // their email.
            if (id == 0)
            {
                return Entities.Set<User>()
                       .Any(x => x.Email.Equals(emailId) && x.UserType == 1);
            }
            return Entities.Set<User>().Where(x => x.Id != id && x.UserType == 1)
                    .Any(x => x.Email.Equals(emailId));
        }

        public bool GetUserByName(int id, string name)
        {
            // Same rule as the email overload, applied to LoginName.
            if (id == 0)
            {
                return Entities.Set<User>()
                       .Any(x => x.LoginName.Equals(name) && x.UserType == 1);
            }
            return Entities.Set<User>().Where(x => x.Id != id && x.UserType == 1)
                    .Any(x => x.LoginName.Equals(name));
        }

        public User GetUserDetailById(int id)
        {
            // Delegates to the inherited GetById, with no UserType or IsActive filter here.
            return GetById(id);
        }

        public void deleteUserList(DeleteBaseModel userIds)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                // Soft delete: matching rows only get IsActive false, ids with no row are skipped,
                // and all changes go out in one SaveChanges. Contains over the id list becomes a
                // SQL IN clause.
                var userList = Entities.Set<User>().Where(o => userIds.Ids.Contains(o.Id)).ToList();
                foreach (var user in userList)
                {
                    user.IsActive = false;
                    base.Update(user, true);
                }
                unitOfWork.SaveChanges();
            }
        }

        public void deleteUserByLogin(string loginName)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                // Trims both the stored and the given login name before comparing, so padded
                // values still match. Every matching row is deactivated, whatever its UserType.
                var userList = Entities.Set<User>().Where(o => o.LoginName.Trim() == loginName.Trim()).ToList();
                foreach (var user in userList)
                {
                    user.IsActive = false;
                    base.Update(user, true);
                }
                unitOfWork.SaveChanges();
            }
        }
    }
}

/*
 * Manages client-portal logins, which are User rows with the client user type. It lists them,
 * creates or reactivates them from contact setup, deactivates them by id or by login name, changes
 * and resets passwords, and looks up a user for sign-in. Queries here and the base class's Create
 * and Update share one context built in the constructor. Each write runs inside a UnitOfWork over
 * that context and calls its SaveChanges. Deactivation also sends the affected contact or owner
 * ids to the contact and owner repositories. Password writes add the new password to the history
 * that later changes are checked against.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.SqlServer;
using System.Linq;
using JALRINEX.Common;
using JALRINEX.Models;
using UserType = JALRINEX.Models.GlobalEnums.UserType;
using System;
using System.Transactions;
using System.Configuration;

namespace JALRINEX.Repository
{
    public class ClientLoginRepository : EntityFrameworkRepository<User, int>, IClientLoginRepository
    {
        public DbContext Entities { get; set; }

        public IClientContactRepository ClientContactRepository { get; set; }

        public IOwnerInfoRepository OwnerInfoRepository { get; set; }

        public IClientLoginMFARepository ClientLoginMFARepository { get; set; }

        public IUserPasswordHistoryRepository UserPasswordHistoryRepository { get; set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ClientLoginRepository" /> class.
        /// </summary>
        public ClientLoginRepository(IClientLoginMFARepository clientLoginMFARepository, IUserPasswordHistoryRepository userPasswordHistoryRepository)
        {
            Entities = new JALRINEXEntities();
            // The same context is given to the base class as DbContext, so Create and Update track
            // changes where the queries here load entities.
            DbContext = Entities;
            ClientLoginMFARepository = clientLoginMFARepository;
            // The contact and owner repositories are constructed here, while the MFA and
            // password-history repositories come from the caller.
            ClientContactRepository = new ClientContactRepository();
            OwnerInfoRepository = new OwnerInfoRepository();
            UserPasswordHistoryRepository = userPasswordHistoryRepository;
        }


        public List<ClientLoginModel> GetOnlineUser(int clientId)
        {
            // This runs as one SQL query. SqlFunctions.Replicate builds, in the database, a run of
            // asterisks as long as the stored password, so a 9-character password comes back as
            // nine asterisks and the real value is not loaded into the model.
            return Entities.Set<User>().Where(login => login.ClientId == clientId && login.IsActive == true && login.UserType == (int)UserType.Client).Select(login => new ClientLoginModel
            {
                Id = login.Id,
                ClientId = login.ClientId.Value,
                Name = login.Name,
                Username = login.LoginName,
                Password = SqlFunctions.Replicate("*", login.Password.Length)
            }).ToList();
        }

        /// <summary>
        /// This method is used to delete the client login
        /// </summary>
        /// <param name="Ids">Client login ids</param>
        /// <returns>response model</returns>
        public ResponseModel DeleteClientLogin(int[] Ids)
        {
            // The serializable outer scope wraps the inner unit of work. Its SaveChanges is
            // reached only after the inner save has run and the inner unit has been disposed, so
            // an exception before that point skips it.
            using (IUnitOfWork trasactionScope = new TransactionScopeUnitOfWork(IsolationLevel.Serializable))
            {
                using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
                {
                    // Ids that are unknown or belong to a non-client user are ignored, and an
                    // empty array deactivates nothing. Because result is a deferred query typed as
                    // IEnumerable, each Where below runs it against the database again rather than
                    // filtering the loop's items.
                    IEnumerable<User> result = Entities.Set<User>().Where(client => Ids.Contains(client.Id) && client.UserType == (int)UserType.Client);
                    foreach (var item in result)
                    {
                        item.IsActive = false;
                        Update(item, true);
                    }

                    // Non-owner logins give contact ids and owner logins give owner ids. A login
                    // with a null ContactOwnerId makes Value throw InvalidOperationException
                    // before anything is saved.
                    this.ClientContactRepository.SelectorDeselectOnlineAccess(result.Where(x => x.IsOwner == false).Select(x => x.ContactOwnerId.Value).ToArray());
                    this.OwnerInfoRepository.SelectorDeselectOnlineAccess(result.Where(x => x.IsOwner == true).Select(x => x.ContactOwnerId.Value).ToArray());
                    unitOfWork.SaveChanges();
                }
                trasactionScope.SaveChanges();
                return new ResponseModel
                {
                    Id = 0,
                    Message = "Client Login Deleted Successfully",
                    Status = (int)StatusModel.Success
                };
            }
        }

        /// <summary>
        /// This method is used to reset the user password
        /// </summary>
        /// <param name="model">Client login model</param>
        /// <returns>Return successfull status</returns>
        public ClientContactEmailModel ResetLoginPassword(ClientLoginModel model)
        {
            // This check runs before any change. If the requested password is already in this
            // user's history, the reset returns a failure model and writes nothing.
            var checkPasswordHistory = Entities.Set<UserPasswordHistory>().FirstOrDefault(x => x.UserId == model.Id && x.OldPassword.Equals(model.NewPassword));
            if (checkPasswordHistory != null)
            {
                return new ClientContactEmailModel
                {
                    Id = 0,
                    Message = "It looks like you've already used that password. Please try a different one.",
                    Status = (int)StatusModel.Failure
                };
            }

            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                // FirstOrDefault gives null for an unknown or non-client id, and the assignment on
                // the next line then throws NullReferenceException.
                var client = Entities.Set<User>().Where(x => x.Id == model.Id && x.UserType == (int)UserType.Client).FirstOrDefault();
                client.Password = model.NewPassword;
                client.LastLoginUpdateDate = DateTimeOffset.Now;
                Update(client, true);
                unitOfWork.SaveChanges();
                // This runs after the save, when Password already holds the new value, so the
                // history row stores the password just set. The history check at the top then
                // rejects that password in a later reset.
                this.UserPasswordHistoryRepository.InsertPasswordHistory(new UserPasswordHistory
                {
                    OldPassword = client.Password,
                    UserId = client.Id
                });

                // Build the mail details for the client login
                var ccEmail = ConfigurationManager.AppSettings["ClientLoginCCEmail"].ToString();
                // The returned model carries the new plain password and the CC address from app
                // settings for the email, and its Status is not set here, unlike the failure case.
                return new ClientContactEmailModel()
                {
                    UserId = client.LoginName,
                    Password = client.Password,
                    RecipientsName = client.Name,
                    Email = client.Email,
                    CCEmail = ccEmail
                };
            }
        }


        /// <summary>
        /// This method is used to change the password for client
        /// </summary>
        /// <param name="changePassword">Change password</param>
        /// <returns>Response model</returns>
        public ResponseModel ClientChangePassword(ChangePasswordModel changePassword)
        {
            ResponseModel response = new ResponseModel();
            // Both lookups run before any validation. If no client user has this id, user is null
            // and the old-password comparison throws.
            var user = Entities.Set<User>().FirstOrDefault(x => x.Id.Equals(changePassword.Id) && x.UserType == (int)UserType.Client);
            var checkPasswordHistory = Entities.Set<UserPasswordHistory>().FirstOrDefault(x => x.UserId == changePassword.Id && x.OldPassword.Equals(changePassword.NewPassword));
            // The checks run in order and the first failure returns: wrong old password, new
            // password equal to the current one, new password equal to the login name or display
            // name, then new password found in history. For example, a correct old password with a
            // new password equal to LoginName gets the Name/User Id message.
            if (user.Password != changePassword.OldPassword)
            {
                return new ResponseModel
                {
                    Id = 0,
                    Message = "Invalid old password.",
                    Status = (int)StatusModel.Failure
                };
            }
            else if (changePassword.NewPassword == user.Password)
            {
                return new ResponseModel
                {
                    Id = 0,
                    Message = "Old password and new password should not same.",
                    Status = (int)StatusModel.Failure
                };
            }
            // Validate that the new password is not the user id or name
            else if (changePassword.NewPassword == user.LoginName || changePassword.NewPassword == user.Name)
            {
                return new ResponseModel
                {
                    Id = 0,
                    Message = "Password should not be same as Name/User Id.",
                    Status = (int)StatusModel.Failure
                };
            }
            else if (checkPasswordHistory != null)
            {
                return new ResponseModel
                {
                    Id = 0,
                    Message = "It looks like you've already used that password. Please try a different one.",
                    Status = (int)StatusModel.Failure
                };
            }
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {

                user.Password = changePassword.NewPassword;
                user.LastLoginUpdateDate = DateTimeOffset.Now;
                Update(user, true);
                unitOfWork.SaveChanges();
                // As in ResetLoginPassword, the history row is written after the user save and
                // records the new password.
                this.UserPasswordHistoryRepository.InsertPasswordHistory(new UserPasswordHistory
                {
                    OldPassword = user.Password,
                    UserId = user.Id
                });
            }
            // Success returns the user's id, while every failure above returns Id 0.
            return new ResponseModel
            {
                Id = changePassword.Id,
                Message = "Password Changed Successfully",
                Status = (int)StatusModel.Success
            };
        }


        /// <summary>
        /// Processes each setup entry in order and saves after each login it changes. It returns
        /// email details only for logins created in this call, so empty input gives an empty list.
        /// </summary>
        public List<ClientContactEmailModel> CreateClientLogin(IEnumerable<ContactEmailSetupModel> emailModel)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                List<ClientContactEmailModel> clientEmailModelList = new List<ClientContactEmailModel>();
                foreach (var model in emailModel)
                {
                    // A case-insensitive match against the enum member name decides whether
                    // ContactId is an owner or a contact. Both kinds are stored in ContactOwnerId
                    // and told apart by IsOwner.
                    var isOwner = model.ContactType.ToLower() == GlobalEnums.ContactType.BusinessOwners.ToString().ToLower();
                    // If several logins share this contact, owner flag and client type, only the
                    // first is considered.
                    var exists = Entities.Set<User>().Where(login => login.ContactOwnerId == model.ContactId && login.IsOwner == isOwner && login.UserType == (int)UserType.Client).FirstOrDefault();
                    // model.IsActive is treated as the state to switch away from, so an existing
                    // login whose IsActive equals it is flipped. For example, model.IsActive false
                    // with an inactive login makes the login active again; this only resets
                    // CreatedOn and CreatedBy and adds no email entry.
                    if (exists != null && exists.IsActive == model.IsActive)
                    {
                        exists.IsActive = !model.IsActive;
                        exists.CreatedOn = DateTimeOffset.Now;
                        exists.CreatedBy = model.CreatedBy;
                        Update(exists, true);
                        unitOfWork.SaveChanges();
                    }
                    else if (exists == null && !model.IsActive)
                    {
                        User user = new User();
                        user.UserType = (int)UserType.Client;
                        user.ClientId = model.ClientId;
                        user.Email = model.ContactEmail;
                        user.Name = model.ContactName;
                        user.LoginName = model.ContactEmail;
                        // New logins use the contact email as both login name and email, with an
                        // 8-character generated password.
                        user.Password = PasswordGenerator.GetRandomPassword(8);
                        user.ContactOwnerId = model.ContactId;
                        user.IsOwner = isOwner;
                        // CreatedBy comes from the first entry in the batch, whereas the update
                        // branch uses the current entry's CreatedBy.
                        user.CreatedBy = emailModel.First().CreatedBy;
                        user.CreatedOn = DateTimeOffset.Now;
                        user.IsActive = true;
                        user.LastLoginUpdateDate = DateTimeOffset.Now;
                        Create(user);
                        unitOfWork.SaveChanges();
                        this.ClientLoginMFARepository.insertMFADetails(user);
                        // Build the mail details for the client login
                        var ccEmail = ConfigurationManager.AppSettings["ClientLoginCCEmail"].ToString();
                        // The email entry carries the generated password and the CC address read
                        // from app settings.
                        var emailResponse = new ClientContactEmailModel();
                        emailResponse.UserId = user.LoginName;
                        emailResponse.Password = user.Password;
                        emailResponse.RecipientsName = user.Name;
                        emailResponse.Email = user.Email;
                        emailResponse.CCEmail = ccEmail;
                        clientEmailModelList.Add(emailResponse);
                    }
                }
                return clientEmailModelList;
            }
        }

        public List<User> GetUsersByLoginId(string loginName)
        {
            // Every active client user with this exact login name is returned, so more than one
            // can come back.
            return Entities.Set<User>().Where(x => x.LoginName.Equals(loginName) && x.UserType == (int)UserType.Client && x.IsActive == true).ToList();
        }

        //deleting user in client login by using login as deleting user
        public void DeleteUserByLogin(string loginName)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                // Login names are compared after trimming both sides, with no user-type or active
                // filter, so every user with this name is deactivated, not only client logins.
                IQueryable<User> result = Entities.Set<User>().Where(o => o.LoginName.Trim() == loginName.Trim());

                foreach (var item in result)
                {
                    item.IsActive = false;
                    Update(item, true);
                }

                // This is the same contact/owner split as in DeleteClientLogin, and the query runs
                // again for each Where.
                this.ClientContactRepository.SelectorDeselectOnlineAccess(result.Where(x => x.IsOwner == false).Select(x => x.ContactOwnerId.Value).ToArray());
                this.OwnerInfoRepository.SelectorDeselectOnlineAccess(result.Where(x => x.IsOwner == true).Select(x => x.ContactOwnerId.Value).ToArray());
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// The active client-portal user with this login name and password, as GetClientUserDetail
        /// gives it; null when the name, the password, the client user type or the active flag
        /// does not match (the same checks as the staff UserAuthorityRepository.GetLoginUser).
        /// </summary>
        public LogOnModel GetLoginUser(string loginName, string password)
        {
            // Only the first match is used; GetClientUserDetail then reloads it by id and applies
            // the type and active checks again.
            var user = Entities.Set<User>()
                    .FirstOrDefault(x => x.LoginName.Equals(loginName) && x.Password.Equals(password) && x.UserType == (int)UserType.Client && x.IsActive == true);
            return user == null ? null : GetClientUserDetail(user.Id);
        }

        /// <summary>
        /// The active client-portal user with this id, with its client's name and number and its
        /// multi-factor record; null for an unknown, inactive or non-client user.
        /// </summary>
        public LogOnModel GetClientUserDetail(int userId)
        {
            // The left joins keep users who have no ClientDetail or MasterClientSetup row;
            // ClientName and ClientNo then get no value from those tables. A null ClientId becomes
            // 0.
            var login = (from user in Entities.Set<User>()
                         join client in Entities.Set<ClientDetail>() on user.ClientId equals (int?)client.Id into clients
                         from client in clients.DefaultIfEmpty()
                         join setup in Entities.Set<MasterClientSetup>() on user.ClientId equals (int?)setup.ClientId into setups
                         from setup in setups.DefaultIfEmpty()
                         where user.Id == userId && user.UserType == (int)UserType.Client && user.IsActive == true
                         select new LogOnModel
                         {
                             Id = user.Id,
                             ClientId = user.ClientId ?? 0,
                             Name = user.Name,
                             Email = user.Email,
                             Password = user.Password,
                             IsActive = user.IsActive,
                             ClientName = client.CompanyName,
                             ClientNo = setup.ClientNo
                         }).FirstOrDefault();
            if (login != null)
            {
                // MFA details are loaded in a separate call after the join, and only when a user
                // was found.
                login.userMFADetail = ClientLoginMFARepository.GetMFAList(login.Id);
            }
            return login;
        }
    }
}

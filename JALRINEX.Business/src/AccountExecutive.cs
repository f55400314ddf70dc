/*
 * Saves an account executive through the repository and reads the list back for grids and lookups.
 * Save first asks the repository whether the user is already registered and then returns Failed
 * with Id 0 without writing anything. Otherwise it returns Success with the incoming Id.
 */
#region Using Directives

using System.Linq;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;

#endregion

namespace JALRINEX.Business
{
    /// <summary>
    /// Business rules for account executives: a user may be registered as account executive only once.
    /// </summary>
    public class AccountExecutiveBusiness : BaseBusiness, IAccountExecutive
    {
        private IAccountExecutiveRepository Repository { get; set; }

        public AccountExecutiveBusiness(IAccountExecutiveRepository repository)
        {
            Repository = repository;
        }

        public ResponseModel Save(AccountExecutiveModel AccountExecutive)
        {
            if (Repository.GetUserByID(AccountExecutive.Id, AccountExecutive.UserId))
            {
                return new ResponseModel() { Id = 0, Message = JALRINEXResources.UserExistsInAccountExecutive, Status = (int)GlobalEnums.TransactionStatus.Failed };
            }

            // CreatedOn is stamped with the current time on every save, including when Id is not
            // 0.
            Models.AccountExecutive accountExecutive = new Models.AccountExecutive()
            {
                UserId = AccountExecutive.UserId,
                Id = AccountExecutive.Id,
                CreatedBy = AccountExecutive.CreatedBy,
                CreatedOn = System.DateTimeOffset.Now
            };
            Repository.Save(accountExecutive);

            // Id 0 selects the Saved text and any other Id the Updated text; the returned Id is
            // the incoming one, so a new record reports 0.
            return new ResponseModel() { Id = AccountExecutive.Id, Message = "Account Executive " + (AccountExecutive.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = (int)GlobalEnums.TransactionStatus.Success };
        }

        public IEnumerable<AccountExecutiveModel> GetAccountExecutiveList()
        {
            return Repository.GetAccountExecutiveList().ToList();
        }

        public IEnumerable<BaseLookup> GetAccountExecutiveforLookup()
        {
            // Each entry carries the id as text and the name; for example, Id 7 "Baker" becomes
            // value "7", text "Baker", and entries are sorted by name.
            return Repository.GetAccountExecutiveList().Select(x => new BaseLookup
            {
                value = x.Id.ToString(),
                text = x.Name
            }).OrderBy(x => x.text).ToList();
        }
    }
}

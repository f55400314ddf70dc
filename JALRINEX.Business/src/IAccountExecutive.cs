using JALRINEX.Models;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    /// <summary>
    /// Maintenance and lookup of account executives.
    /// </summary>
    public interface IAccountExecutive
    {
        /// <summary>
        ///  Save and Update Account Executive
        /// </summary>
        /// <param name="AccountExecutive"></param>
        /// <returns></returns>
        ResponseModel Save(AccountExecutiveModel AccountExecutive);

        /// <summary>
        /// Get the List of AccountExecutive
        /// </summary>
        /// <returns>AccountExecutive detail List</returns>
        IEnumerable<AccountExecutiveModel> GetAccountExecutiveList();

        /// <summary>
        /// Account Executive For Lookup
        /// </summary>
        /// <returns></returns>
        IEnumerable<BaseLookup> GetAccountExecutiveforLookup();
    }
}

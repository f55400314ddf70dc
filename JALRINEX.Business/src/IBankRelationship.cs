using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    /// <summary>
    /// Bank relationships, whose changes need a separate approval step.
    /// </summary>
    public interface IBankRelationship
    {
        /// <summary>
        ///  Save and Update BankRelationship
        /// </summary>
        /// <param name="BankRelationship"></param>
        /// <returns></returns>
        ResponseModel Save(BankRelationshipModel BankRelationship);

        /// <summary>
        /// Approve BankRelationship Changes
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="clientId"></param>
        /// <returns></returns>
        ResponseModel Approve(int [] ids,int clientId);
       
        /// <summary>
        /// Delete BankRelationship
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        ResponseModel Delete(int[] ids); 

        /// <summary>
        /// Get the List of BankRelationship
        /// </summary>
        /// <returns></returns>
        IEnumerable<BankRelationShipLiteModel> GetBankRelationshipList(int BankRelationshipTypeValue, int BankRelationshipTypeId);

        /// <summary>
        /// Get BankRelationship By Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        BankRelationshipModel GetBankRelationship(int id);
    }
}

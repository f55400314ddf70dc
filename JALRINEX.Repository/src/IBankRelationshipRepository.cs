/*
 * Contract for BankRelationship records: a save that returns an int, bulk approve (with a user id)
 * and bulk delete over id arrays, a list filtered by two relationship-type ints, and a single read
 * by id.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;

namespace JALRINEX.Repository
{
    public interface IBankRelationshipRepository
    {
        int Save(BankRelationship BankRelationship);
        void Approve(int[] ids, int userId);
        void Delete(int[] ids);
        IEnumerable<BankRelationShipLiteModel> GetBankRelationshipList(int BankRelationshipTypeValue, int BankRelationshipTypeId);
        BankRelationship GetBankRelationshipInfoById(int id);
    }
}

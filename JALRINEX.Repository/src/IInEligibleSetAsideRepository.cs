/*
 * Declares saving, deleting by id, per-client listing and single retrieval of InEligibleSetAside
 * entries.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public interface IInEligibleSetAsideRepository
    {
        int Save(InEligibleSetAside InEligibleSetAside);

        void Delete(int id);

        IEnumerable<InEligibleSetAside> GetInEligibleSetAsideList(int clientId);

        InEligibleSetAside GetInEligibleSetAsideById(int id);
    }
}

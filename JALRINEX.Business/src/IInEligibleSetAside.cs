/*
 * Declares set-aside maintenance: save a model, list the set-asides for a client id, and delete
 * one by id.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface IInEligibleSetAside
    {
        ResponseModel Save(InEligibleSetAsideModel inEligibleSetAside);

        IEnumerable<InEligibleSetAsideModel> GetInEligibleSetAsideList(int clientId);

        ResponseModel Delete(int id);
    }
}

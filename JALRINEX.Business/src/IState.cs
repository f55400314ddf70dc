/*
 * Declares state maintenance: save one StateModel, list all states as models, and list them as
 * BaseLookup entries.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;
using AutoMapper;
using JALRINEX.Common;

namespace JALRINEX.Business
{
    public interface IState
    {
        ResponseModel Save(StateModel state);
        IEnumerable<StateModel> GetStateList();
        IEnumerable<BaseLookup> GetStatesForLookup();

    }
}

/*
 * Validates and saves state records, and serves them either as a full list or as lookup entries
 * for active states.
 */
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Collections.Generic;
using System.Linq;

namespace JALRINEX.Business
{
    public class State : BaseBusiness, IState
    {
        public IStateRepository Repository { get; set; }

        public State(IStateRepository repository)
        {
            Repository = repository;
        }

        public JALRINEX.Models.ResponseModel Save(JALRINEX.Models.StateModel state)
        {
            // The name is checked before the abbreviation, so a record that clashes on both
            // reports only the name. The state's Id is passed to the repository along with each
            // value.
            if (Repository.GetStateByName(state.Id, state.State))
            {
                return (new JALRINEX.Models.ResponseModel { Id = 0, Message = JALRINEXResources.StateNameExists, Status = 0 });
            }

            if (Repository.GetStateByAbbreviation(state.Id, state.Abbreviation))
            {
                return (new JALRINEX.Models.ResponseModel { Id = 0, Message = JALRINEXResources.StateAbbExists, Status = 0 });
            }
            var modelState = EntityMapper.Map(state);
            Repository.Save(modelState);
            // The response carries the incoming Id, so a new state answers with Id 0 and the Saved
            // text, and an existing one with its own Id and the Updated text.
            return (new JALRINEX.Models.ResponseModel { Id = state.Id, Message = "State " + (state.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = 1 });
        }
        public IEnumerable<StateModel> GetStateList()
        {
            // IsActive is stored as a number; only 1 becomes true.
            return Repository.GetStateList().Select(state => new StateModel
            {
                Id = state.Id,
                State = state.State,
                Abbreviation = state.StateAbbreviation,
                TimeZone = state.TimeZone,
                FedCode = state.FedCode,
                IsActive = state.IsActive == 1 ? true : false
            }).ToList();
        }

        public IEnumerable<BaseLookup> GetStatesForLookup()
        {
            // Only states whose flag is 1 are included, valued and sorted by abbreviation. The
            // sequence is returned without being evaluated.
            return Repository.GetStateList().Where(x => x.IsActive == 1).Select(state => new BaseLookup
            {
                text = state.State,
                value = state.StateAbbreviation
            }).OrderBy(x => x.value);
        }
    }
}

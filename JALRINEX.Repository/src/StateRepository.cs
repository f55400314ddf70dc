using JALRINEX.Common;
using JALRINEX.Models;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace JALRINEX.Repository
{
    /// <summary>
    /// This class manages the state related operations
    /// </summary>
    public class StateRepository : EntityFrameworkRepository<States, int>, IStateRepository
    {
        /// <summary>
        /// The context is created in the constructor and reused by every method on this instance.
        /// </summary>
        public DbContext Entities { get; set; }

        public StateRepository()
        {
            Entities = new JALRINEXEntities();
            this.DbContext = Entities;
        }
  
        /// <summary>
        /// This method is used to save the state
        /// </summary>
        /// <param name="state"></param>
        public void Save(States state)
        {
                // An Id above zero updates the existing state; otherwise a new one is inserted.
                using (var unitOfWork = new UnitOfWork(Entities))
                {
                    if (state.Id > 0)
                        this.Update(state);
                    else
                        this.Create(state);
                    unitOfWork.SaveChanges();
                }

            
        }

        /// <summary>
        /// This method get a list of all states
        /// </summary>
        /// <returns>Enumbleration of state objects</returns>
        public IEnumerable<States> GetStateList()
        {
            var result = Get();
            return result;
        }

        /// <summary>
        /// Checks for a existing state with the given name
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool GetStateByName(int id, string name)
        {
            // Id 0 checks every state name. Any other id leaves out the record being edited so it
            // does not match itself.
            if (id == 0)
                return Entities.Set<States>().Any(x => x.State.Equals(name));
            else
                return Entities.Set<States>().Where(x => x.Id != id).Any(x => x.State.Equals(name));
        }

        /// <summary>
        /// This method is used to get State by Abbreviation
        /// </summary>
        /// <param name="id"></param>
        /// <param name="abbreviation"></param>
        /// <returns></returns>
        public bool GetStateByAbbreviation(int id, string abbreviation)
        {
            // Same rule as GetStateByName, applied to the abbreviation, so names and abbreviations
            // are each checked for duplicates.
            if (id == 0)
                return Entities.Set<States>().Any(x => x.StateAbbreviation.Equals(abbreviation));
            else
                return Entities.Set<States>().Where(x => x.Id != id).Any(x => x.StateAbbreviation.Equals(abbreviation));
        }
    }
}

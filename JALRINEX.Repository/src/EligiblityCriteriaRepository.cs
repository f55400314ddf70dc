/*
 * Saves eligibility criteria and reads back the single record for a given owner type and owner id,
 * using one context shared with the base repository.
 */
using JALRINEX.Models;
using System;
using System.Data.Entity;
using System.Linq;

namespace JALRINEX.Repository
{
    public class EligiblityCriteriaRepository : EntityFrameworkRepository<EligiblityCriteria, int>, IEligibilityCriteriaRepository
    {
        public DbContext Entities { get; set; }
        public EligiblityCriteriaRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Updates when Id is greater than zero and creates otherwise, then returns the entity's Id
        /// after the save.
        /// </summary>
        public int SaveEligiblityCriteria(EligiblityCriteria EligiblityCriteriaDetail)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                if (EligiblityCriteriaDetail.Id > 0)
                    Update(EligiblityCriteriaDetail);
                else
                    Create(EligiblityCriteriaDetail);
                unitOfWork.SaveChanges();
                return EligiblityCriteriaDetail.Id;
            }
        }

        /// <summary>
        /// type is matched against EligiblityFor and id against EligiblityForId, so the order of
        /// the arguments matters. It returns null when nothing matches, and with no ordering,
        /// whichever row the database returns first when several match.
        /// </summary>
        public EligiblityCriteria GetEligibilityCriteria(int type, int id)
        {
            return
                       Entities.Set<EligiblityCriteria>().FirstOrDefault(
                           EligiblityCriteriaDetail => EligiblityCriteriaDetail.EligiblityForId.Equals(id) && EligiblityCriteriaDetail.EligiblityFor.Equals(type));
        }
    }
}

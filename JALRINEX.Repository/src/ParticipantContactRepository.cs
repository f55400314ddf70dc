/*
 * Lists a participant's active contacts and saves a batch of contacts in one unit of work, using a
 * context this instance creates and shares with the base repository.
 */
#region

using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;

#endregion

namespace JALRINEX.Repository
{
    public class ParticipantContactRepository : EntityFrameworkRepository<ParticipantContact, int>, IParticipantContactRepository
    {
        public DbContext Entities { get; set; }

        public ParticipantContactRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public IEnumerable<ParticipantContact> GetParticipantContactList(int participantId)
        {
            // Returns a deferred query, so it runs only when enumerated and needs Entities to
            // still be usable then.
            return Entities.Set<ParticipantContact>().Where(x => x.ParticipantId == participantId && x.IsActive == true);
        }

        public void Save(IEnumerable<ParticipantContact> participantContactlist)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                foreach (var item in participantContactlist)
                {
                    // Each item is routed on its own Id: above zero updates, otherwise inserts,
                    // all committed together below.
                    if (item.Id > 0)
                        Update(item, true);
                    else
                        Create(item);
                }
                unitOfWork.SaveChanges();
            }
        }
    }
}

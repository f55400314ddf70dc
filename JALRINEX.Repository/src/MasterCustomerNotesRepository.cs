/*
 * Saves customer notes and lists them for a customer, newest first, along with the name of the
 * user who acted on each. Save inserts or updates by Id and returns that Id as a long.
 */
using JALRINEX.Models;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace JALRINEX.Repository
{
    public class MasterCustomerNotesRepository : EntityFrameworkRepository<CustomerNote, int>, IMasterCustomerNotesRepository
    {
        public DbContext Entities { get; set; }

        public MasterCustomerNotesRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        public long Save(CustomerNote not)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                if (not.Id > 0)
                    Update(not);
                else
                    Create(not);
                unitOfWork.SaveChanges();
            }
            // The Id is read after the unit of work has saved and been disposed.
            return not.Id;
        }

        public IEnumerable<MasterCustomerNotesModel> GetCustomerNotesList(int CustomerId)
        {
            // The inner join to users on ActionBy drops any note whose ActionBy matches no user.
            // The result is a deferred query that runs when it is enumerated.
            var notes = Entities.Set<CustomerNote>().Where(x => x.CustomerId == CustomerId).Join(Entities.Set<User>(), nt => nt.ActionBy, us => us.Id, (nt, us) => new { nt, us }).OrderByDescending(x => x.nt.ActionDate).Select(x => new MasterCustomerNotesModel() { Id = x.nt.Id, CustomerId = x.nt.CustomerId, Notes = x.nt.Notes, ActionBy = x.nt.ActionBy ?? 0, ActionByName = x.us.Name, ActionDate = x.nt.ActionDate });
            return notes;
        }
    }
}

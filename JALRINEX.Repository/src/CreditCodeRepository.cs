/*
 * Stores credit codes and looks them up by name, with an insert-or-update save and a
 * name-uniqueness check. All of these run on a single context that is shared with the base
 * repository.
 */
using JALRINEX.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace JALRINEX.Repository
{
    public class CreditCodeRepository : EntityFrameworkRepository<CreditCode, int>, ICreditCodeRepository
    {
        public DbContext Entities { get; set; }

        public CreditCodeRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// An Id greater than zero means an existing row and is updated; zero or a negative Id
        /// creates a new row.
        /// </summary>
        public void Save(CreditCode creditcode)
        {
            using (var unitOfWork = new UnitOfWork(Entities))
            {
                if (creditcode.Id > 0)
                    Update(creditcode);
                else
                    Create(creditcode);
                unitOfWork.SaveChanges();
            }
        }

        public IEnumerable<CreditCode> GetCreditCodeList()
        {
            return Get();
        }
        /// <summary>
        /// Returns true when the name is already taken. With id 0 (a new code) any row with that
        /// name counts, while otherwise the code's own row is left out of the check.
        /// </summary>
        public bool GetCreditCodeByName(int id, string creditcodeName)
        {
            if (id == 0)
            {
                return Entities.Set<CreditCode>().Any(x => x.CreditCodeName.Equals(creditcodeName));
            }
            else
            {
                return Entities.Set<CreditCode>().Where(x => x.Id != id).Any(x => x.CreditCodeName.Equals(creditcodeName));
            }
        }

        public int GetCreditCodeId(string name)
        {
            // If no code has this name, FirstOrDefault returns null and reading Id throws.
            return Entities.Set<CreditCode>().Where(x => x.CreditCodeName.Equals(name)).FirstOrDefault().Id;
        }
    }
}

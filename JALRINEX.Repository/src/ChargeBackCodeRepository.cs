/*
 * Stores and looks up chargeback codes through the base Entity Framework repository, using one
 * context that the constructor creates and assigns to both Entities and DbContext. Save picks
 * update or insert by Id and commits through a unit of work over that same context, and
 * GetChargeBackCodeByNameOrId answers existence questions about codes.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using System.Data.SqlClient;

namespace JALRINEX.Repository
{
    public class ChargeBackCodeRepository : EntityFrameworkRepository<ChargeBackCodes, int>, IChargeBackCodeRepository
    {
        public System.Data.Entity.DbContext Entities
        {
            get;
            set;
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public ChargeBackCodeRepository()
        {
            this.Entities = new JALRINEX.Models.JALRINEXEntities();
            this.DbContext = Entities;
        }
        public void Save(ChargeBackCodes chargeBackCode)
        {
            using (IUnitOfWork uow = new UnitOfWork(Entities))
            {
                // An Id above zero marks an existing row to update; zero or a negative Id creates
                // a new one.
                if (chargeBackCode.Id > 0)
                {
                    this.Update(chargeBackCode);
                }
                else
                {
                    this.Create(chargeBackCode);
                }
                uow.SaveChanges();
            }
        }

        public IEnumerable<ChargeBackCodes> GetChargeBackCodeList()
        {
            return this.Get();
        }

        /// <summary>
        /// Returns whether a matching row exists: with id 0 it checks the name alone; with an empty
        /// name it checks the id alone; with both it asks whether a row other than id uses the
        /// name, so id 5 and "X" is true only when some row with Id not 5 has code "X".
        /// </summary>
        public bool GetChargeBackCodeByNameOrId(int id, string Name = "")
        {
            if (id == 0)
            {
                return Entities.Set<ChargeBackCodes>().Any(x => x.ChargeBackCode.Equals(Name));
            }
            else if (Name=="" && id!=0)
            {
                return Entities.Set<ChargeBackCodes>().Any(x => x.Id.Equals(id));
            }
            else
                return Entities.Set<ChargeBackCodes>().Where(x => x.Id != id).Any(x => x.ChargeBackCode.Equals(Name));
        }
    }
    }

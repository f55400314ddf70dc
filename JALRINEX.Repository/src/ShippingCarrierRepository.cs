/*
 * Saves and queries ShippingCarrier rows through a context created in the constructor and also set
 * as the base repository's DbContext. Save inserts or updates by Id and commits through a
 * UnitOfWork; the name check finds clashes with other carriers; the lookup lists active carriers
 * as text/value pairs.
 */
using AutoMapper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    public class ShippingCarrierRepository : EntityFrameworkRepository<ShippingCarrier, int>, IShippingCarrierRepository
    {
        #region Fields

        public DbContext Entities { get; set; }
        #endregion Fields

        #region constructors
        public ShippingCarrierRepository()
        {
            this.Entities = new JALRINEXEntities();
            this.DbContext = this.Entities;

        }
        #endregion constructors

        #region Methods

        public void Save(ShippingCarrier shippingCarrier)
        {
            using (var unitOfWork = new UnitOfWork(this.Entities))
            {              
                // Id above zero updates; zero or less creates.
                if (shippingCarrier.Id > 0)
                {
                    this.Update(shippingCarrier);
                }
                else
                {
                    this.Create(shippingCarrier);
                }
                unitOfWork.SaveChanges();
            }
        }

        public IEnumerable<ShippingCarrier> GetShippingCarrierList()
        {
            return this.Get();
        }

        public bool GetShippingCarrierByName(int id, string carrierName)
        {
            var entity = this.Entities;
            // True if another carrier already has the name; id 0 checks all rows, otherwise the
            // carrier with that id is excluded.
            if (id == 0)
                return entity.Set<ShippingCarrier>().Any(x => x.Name.Equals(carrierName));
            else
                return entity.Set<ShippingCarrier>().Where(x => x.Id != id).Any(x => x.Name.Equals(carrierName));
        }

        

        #endregion Methods

        public IEnumerable<BaseLookup> GetShippingCarrierListForLookup()
        {
            // AsEnumerable loads all carriers into memory first, so filtering, sorting and
            // Id.ToString run in .NET rather than SQL, which is why plain ToString works here;
            // each enumeration of the result reads the table again.
            return this.Entities.Set<ShippingCarrier>().AsEnumerable<ShippingCarrier>().Where(s => s.IsActive == true).OrderBy(s => s.Name).Select(s => new BaseLookup() { text = s.Name, value = s.Id.ToString() });
        }
    }
}

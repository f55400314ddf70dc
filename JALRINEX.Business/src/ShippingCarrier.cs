/*
 * Saves shipping carriers after rejecting duplicate names, and maps repository rows to view
 * models. Save asks the repository whether the name is taken, builds a ShippingCarrier entity and
 * returns a ResponseModel whose Status is 1 on success and 0 on a duplicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Resources;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public class ShippingCarrierBusiness : BaseBusiness, IShippingCarrier
    {
        public IShippingCarrierRepository Repository { get; set; }

        public ShippingCarrierBusiness(IShippingCarrierRepository repository)
        {
            this.Repository = repository;
        }

        public ResponseModel Save(ShippingCarrierModel carrier)
        {
            // The lookup gets both Id and Name, so the repository decides which existing carriers
            // count as a clash; a true result returns Status 0 without calling Repository.Save.
            var isexist = Repository.GetShippingCarrierByName(carrier.Id, carrier.Name);

            if (isexist)
            {
                return new ResponseModel { Id = 0, Message = JALRINEXResources.CarrierExists, Status = 0 };
            }

            var entity = new JALRINEX.Models.ShippingCarrier
            {
                Name = carrier.Name,
                Id = carrier.Id,
                CreatedBy = carrier.CreatedBy,
                CreatedOn = DateTimeOffset.Now,
                IsActive = carrier.IsActive ? true : false

            };
            Repository.Save(entity);

            // An Id of 0 marks a new carrier and picks the Saved text over Updated; the returned
            // Id is the incoming value, so it is 0 for a new record.
            return new ResponseModel { Id = carrier.Id, Message = "Carrier Name " + (carrier.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = 1 };
        }
        public IEnumerable<ShippingCarrierModel> GetShippingCarrierList()
        {
            // IsActive becomes the strings "true" or "false" in ActiveText, and ToList runs the
            // query here.
            return Repository.GetShippingCarrierList()
                .Select(carrier => new JALRINEX.Models.ShippingCarrierModel
                {
                    Id = carrier.Id,
                    Name = carrier.Name,
                    ActiveText = carrier.IsActive ? "true" : "false",
                }).ToList();
        }

        public IEnumerable<BaseLookup> GetShippingCarrierListForLookup()
        {
            return Repository.GetShippingCarrierListForLookup();
        }
    }
}

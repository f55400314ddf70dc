/*
 * Saves customer contacts and switches their email permission through the customer contacts
 * repository. SaveContact marks the incoming model active with the current time, maps it with a
 * shared AutoMapper mapper and saves it. The response wording comes from the contact's Id together
 * with whether the repository returned -1. UpdateEmailFlagForContact turns result 1 or 2 into an
 * enabled or disabled message and anything else into an error.
 */
using System;
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;
using AutoMapper;

namespace JALRINEX.Business
{
    public class MasterCustomerContacts : IMasterCustomerContacts
    {
        IMasterCustomerContactsRepository Repository;

        /// <summary>
        /// Built once per type and shared by all instances; it is a plain member-by-member map with
        /// no overrides.
        /// </summary>
        private static readonly IMapper ContactMapper = new MapperConfiguration(x => x.CreateMap<MasterCustomerContactsModel, JALRINEX.Models.CustomerContact>()).CreateMapper();

        public MasterCustomerContacts(IMasterCustomerContactsRepository repo)
        {
            this.Repository = repo;
        }

        public ResponseModel SaveContact(MasterCustomerContactsModel contact)
        {
            int res = 0;
            ResponseModel b = null;
            // These are set on the caller's model, not only on the entity, so the caller also sees
            // the changes.
            contact.IsActive = true;
            contact.CreatedOn = DateTimeOffset.Now;

            // This class uses its own AutoMapper configuration, built once.
            var cc = ContactMapper.Map<MasterCustomerContactsModel, CustomerContact>(contact, new JALRINEX.Models.CustomerContact());
            res = this.Repository.Save(cc);

            // Id 0 with a result other than -1 reports Saved; Id above 0 reports Updated; a
            // non-zero Id with -1 reports an update error. Everything else, including Id 0 with -1
            // or a negative Id with any other result, reports an add error. Every branch returns
            // Id 0.
            if(contact.Id==0 && res!=-1)
            {
                 b = new ResponseModel()
                {
                    Id = 0,
                    Message = "Contacts " + JALRINEXResources.Saved,
                    Status = 1
                };
            }
            else if(contact.Id > 0 && res != -1)
            {
                 b = new ResponseModel()
                {
                    Id = 0,
                    Message = "Contact " + JALRINEXResources.Updated,
                    Status = 1
                };
            }
            else if(contact.Id!= 0 && res == -1)
            {
                 b = new ResponseModel()
                {
                    Id = 0,
                    Message = "Error updating Contact ",
                    Status = 0
                };
            }
            else
            {
                 b = new ResponseModel()
                {
                    Id = 0,
                    Message = "Error adding Contacts ",
                    Status = 0
                };
            }

            return b;
        }

        public IEnumerable<MasterCustomerContactsModel> GetCustomerContactsList(int CustomerId)
        {
            return this.Repository.GetCustomerContactsList(CustomerId);
        }

        public ResponseModel UpdateEmailFlagForContact(int contactid)
        {
            int res = 0;
            ResponseModel b = null;
            res = this.Repository.UpdateEmailFlagForContact(contactid);
            // Only 1 (enabled) and 2 (disabled) count as success; any other result is an error. Id
            // is 0 in all three responses.
            if (res == 1)
            {
               b = new ResponseModel()
                {
                    Id = 0,
                    Message = "Emailing Enabled For Contact Sucessfully",
                    Status = 1
                };
            }
            else if(res==2)
            {
                b = new ResponseModel()
                {
                    Id = 0,
                    Message = "Emailing Disabled For Contact Sucessfully ",
                    Status = 1
                };
            }
            else
            {
                b= new ResponseModel()
                {
                    Id = 0,
                    Message = "Error Updating Email Permissions ",
                    Status = 0
                };
            }
            return b;
        }


      

    }
}

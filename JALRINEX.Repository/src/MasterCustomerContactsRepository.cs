/*
 * Stores, lists and toggles email settings for customer contacts on the context held in Entities,
 * which the constructor also sets as the base DbContext. Save creates or updates a contact
 * depending on its Id. GetCustomerContactsList returns a query over active contacts of an active,
 * unarchived customer. UpdateEmailFlagForContact flips one contact's IsEmail flag. The write
 * methods report missing rows and any exception as -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Data.SqlClient;
using JALRINEX.Models;
using JALRINEX.Common;

namespace JALRINEX.Repository
{
    public class MasterCustomerContactsRepository : EntityFrameworkRepository<CustomerContact, Int32>, IMasterCustomerContactsRepository
    {
        public DbContext Entities { get;  set; }
        public MasterCustomerContactsRepository()
        {
            this.Entities = new JALRINEXEntities();
            this.DbContext = this.Entities;
        }

        public int Save(CustomerContact contact)
        {
            try
            {
                var contactid = contact.Id;

                using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
                {
                    // A positive Id means an existing contact to update; 0 or a negative Id
                    // creates a new one.
                    if (contact.Id > 0)
                    {
                        base.Update(contact, true);
                    }
                    else
                    {
                        base.Create(contact);
                    }
                    unitOfWork.SaveChanges();
                }
                // The Id is read after SaveChanges, so for a new contact it is whatever the entity
                // holds after the save.
                return contact.Id;
            }
            catch(Exception ex)
            {
                return -1;
            }
        }

        /// <summary>
        /// GetAllCustomer
        /// </summary>
        /// <returns></returns>
        public IEnumerable<MasterCustomerContactsModel> GetCustomerContactsList(int CustomerId)
        {
            // The first part keeps active contacts of the given customer that have a
            // CustomerDetail row. The continuation into z joins CustomerDetail again to require
            // the customer to be active and not archived and to pick up CustomerName. Results are
            // sorted by ContactName.
            var masterCustomerContactList = from x in Entities.Set<CustomerContact>()
                                            join cd in Entities.Set<CustomerDetail>() on x.CustomerId equals cd.Id
                                            where x.IsActive == true && x.CustomerId == CustomerId
                                            select x  
                                            into z
                                            from cd in Entities.Set<CustomerDetail>()
                                            where cd.IsActive == true && cd.IsArchive == false
                                            where z.CustomerId == cd.Id
                                            orderby z.ContactName
                                            select new MasterCustomerContactsModel()
                                            {
                                                Id = z.Id,
                                                IsEmail = z.IsEmail,
                                                IsEmailText=z.IsEmail==true?"Yes":"No",
                                                ContactName = z.ContactName,
                                                CustomerName = cd.CustomerName,
                                                ContactTitle = z.ContactTitle,
                                                CustomerId = z.CustomerId,
                                                Email = z.Email,
                                                Phone = z.Phone,
                                                Fax = z.Fax,
                                                Ext = z.Ext
                                            };
            // The query is not run here; it executes against Entities each time the caller
            // enumerates it.
            return masterCustomerContactList;
        }


        /// <summary>
        /// UpdateEmailFlagForContact
        /// </summary>
        /// <param name="contactid"></param>
        /// <returns></returns>
        public int UpdateEmailFlagForContact(int contactid)
        {
            try
            {
                int isvalue = 0;
                using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
                {
                    var mContact = (from x in Entities.Set<CustomerContact>()
                                    where x.Id == contactid && x.IsActive == true
                                    select x).FirstOrDefault();
                    if (mContact == null)
                    {
                        // An unknown id and an inactive contact both return -1.
                        return -1;
                    }

                    // Result codes are 1 when email was turned on and 2 when it was turned off: a
                    // contact with IsEmail false becomes true and the method returns 1, and any
                    // other value is switched to false with result 2.
                    if (mContact.IsEmail == false)
                    {
                        mContact.IsEmail = true;
                        isvalue = 1;
                    }
                    else
                    {
                        mContact.IsEmail = false;
                        isvalue = 2;
                    }
                    base.Update(mContact, true);
                    unitOfWork.SaveChanges();
                }
                return isvalue;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }
    }
}

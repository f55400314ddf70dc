/*
 * Reads and writes a client's contacts through one Entity Framework context, which the constructor
 * creates and also hands to the base repository. Single saves choose update or insert by Id. The
 * bulk methods load the rows named by an id array, clear or flip one flag on each, and save once
 * through a unit of work built on that same context. The listing merges a client's active contacts
 * and active owners into one numbered display list. The credit-e-mail method pairs each changed
 * customer line with every active recipient flagged for credit e-mails.
 */
namespace JALRINEX.Repository
{
    #region NameSpaces
    using JALRINEX.Models;
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    #endregion

    public class ClientContactRepository : EntityFrameworkRepository<ClientContact, int>, IClientContactRepository
    {
        #region Properties
        /// <summary>
        /// The same instance is also assigned to base.DbContext, so base.Update, base.Create and
        /// the queries below all work on one context.
        /// </summary>
        public DbContext Entities { get; set; }
        #endregion

        #region Constructor
        public ClientContactRepository()
        {
            Entities = new JALRINEXEntities();
            base.DbContext = Entities;
        }

        #endregion

        public int Save(ClientContact clientContact)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                // An Id above zero is treated as an existing row; 0 or a negative Id means a new
                // contact is inserted.
                if (clientContact.Id > 0)
                {
                    base.Update(clientContact);

                }
                else
                {
                    base.Create(clientContact);
                }
                unitOfWork.SaveChanges();
                // Id is read only after SaveChanges, when Entity Framework writes back a
                // store-generated key, so a new contact's assigned key can be returned rather than
                // the 0 it arrived with.
                return clientContact.Id;

            }

        }

        public ClientContactSetupModel GetClientContactList(int clientId)
        {
            var clientContactSetup = new ClientContactSetupModel();

            // Contacts and owners are projected into the same shape so they can be combined; the
            // Status literal tells them apart, so a contact and an owner never merge even with
            // identical names. Union drops exact duplicate rows, and each boolean flag becomes the
            // text "Yes" or "No".
            IEnumerable<ClientContactLiteModel> clientContacts = (from contact in Entities.Set<ClientContact>().Where(x => x.ClientId == clientId && x.IsActive == true)
                                  select new ClientContactLiteModel()
                                  {
                                      FirstName = contact.FirstName,
                                      LastName = contact.LastName,
                                      MiddleName = contact.MiddleName,
                                      Email = contact.Email,
                                      Title = contact.Title,
                                      ContactId = contact.Id,
                                      Phone = contact.Phone,
                                      Status = "Non-Owner",
                                      IsEmail = contact.IsEmail ? "Yes" : "No",
                                      IsClientLogin = contact.IsClientLogin ? "Yes" : "No",
                                      IsCreditEmail = contact.IsCreditEmail ? "Yes" : "No"
                                  }).Union(from owner in Entities.Set<OwnerInfo>().Where(x => x.ClientId == clientId && x.IsActive == true)
                                           select new ClientContactLiteModel()
                                           {
                                               FirstName = owner.FirstName,
                                               LastName = owner.LastName,
                                               MiddleName = owner.MiddleName,
                                               Email = owner.Email,
                                               Title = owner.Title,
                                               ContactId = owner.Id,
                                               Phone = owner.CellPhone,
                                               Status = "Owner",
                                               IsEmail = owner.IsEmail ? "Yes" : "No",
                                               IsClientLogin = owner.IsClientLogin ? "Yes" : "No",
                                               IsCreditEmail = owner.IsCreditEmail ? "Yes" : "No"
                                           });


            // The query is typed IEnumerable, so this indexed Select runs in memory, since the
            // index overload cannot be translated to SQL, and only when ClientContact is
            // enumerated. Id becomes a 0-based row number, e.g. two contacts and one owner get 0,
            // 1 and 2, while ContactId keeps the database key, which may belong to either table.
            clientContactSetup.ClientContact = clientContacts.Select((c, index) =>
            {
                return new ClientContactLiteModel()
                {
                    Id = index,
                    FirstName = c.FirstName,
                    LastName = c.LastName,
                    MiddleName = c.MiddleName,
                    Email = c.Email,
                    Title = c.Title,
                    ContactId = c.ContactId,
                    Phone = c.Phone,
                    Status = c.Status,
                    IsEmail = c.IsEmail,
                    IsClientLogin = c.IsClientLogin,
                    IsCreditEmail = c.IsCreditEmail
                };
            });

            // Unlike the deferred list, this runs immediately, and First throws if no ClientDetail
            // has the given clientId.
            clientContactSetup.IsNotEmail = Entities.Set<ClientDetail>().Where(x => x.Id == clientId).First().IsNotEmail;

            return clientContactSetup;

        }

        /// <summary>
        /// Soft delete: IsActive is set to false instead of removing the row, which drops the
        /// contact from GetClientContactList. Only ClientContact rows are matched; owners are not
        /// touched.
        /// </summary>
        public void DeleteClientContact(int[] contactIds)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                var clientContacts = Entities.Set<ClientContact>().Where(clientcontact => contactIds.Contains(clientcontact.Id));
                foreach (var clientContact in clientContacts)
                {
                    clientContact.IsActive = false;
                    base.Update(clientContact);

                }

                unitOfWork.SaveChanges();
            }
        }

        public void SelectorDeselectEmail(int[] contactIds)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                // ToList loads the rows before the loop. Ids with no row are ignored, and an id
                // listed twice is still loaded and flipped once.
                var clientContacts = Entities.Set<ClientContact>().Where(clientcontact => contactIds.Contains(clientcontact.Id)).ToList();
                foreach (var clientContact in clientContacts)
                {
                    // The flag is inverted, not set, so a mixed selection is toggled row by row,
                    // e.g. true becomes false and false becomes true.
                    clientContact.IsEmail = !clientContact.IsEmail;

                    base.Update(clientContact);

                }
                unitOfWork.SaveChanges();
            }
        }

        public void SelectorDeselectOnlineAccess(int[] contactIds)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                var clientContacts = Entities.Set<ClientContact>().Where(clientcontact => contactIds.Contains(clientcontact.Id)).ToList();
                foreach (var clientContact in clientContacts)
                {
                    // Same toggle pattern as the e-mail flag, applied to client login access.
                    clientContact.IsClientLogin = !clientContact.IsClientLogin;

                    base.Update(clientContact);

                }
                unitOfWork.SaveChanges();
            }
        }

        public void SelectorDeselectCreditEmail(int[] contactIds)
        {
            using (IUnitOfWork unitOfWork = new UnitOfWork(Entities))
            {
                var clientContacts = Entities.Set<ClientContact>().Where(clientcontact => contactIds.Contains(clientcontact.Id)).ToList();
                foreach (var clientContact in clientContacts)
                {
                    // Same toggle pattern, applied to credit e-mail delivery.
                    clientContact.IsCreditEmail = !clientContact.IsCreditEmail;

                    base.Update(clientContact);

                }
                unitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// One credit e-mail per changed customer line and per active contact or owner of that
        /// client who takes credit e-mails: the customer, the client company, the recipient's name
        /// and address, and the new line type.
        /// </summary>
        public IEnumerable<CreditEmailModel> GetCreditEmailDetails(IEnumerable<CustomeClientCreditCodeUpdateModel> cust)
        {
            // The input is materialized once, so the several projections below do not enumerate
            // the caller's sequence again.
            var updates = cust.ToList();
            var clientIds = updates.Select(x => x.ClientId).Distinct().ToList();
            var customerIds = updates.Select(x => x.CustomerId).Distinct().ToList();
            // Concat keeps duplicates, so a person listed as both contact and owner gets two
            // entries. ToList runs the query now, which makes the join below an in-memory join.
            var recipients = Entities.Set<ClientContact>().Where(x => clientIds.Contains(x.ClientId) && x.IsActive && x.IsCreditEmail)
                                .Select(x => new { x.ClientId, x.FirstName, x.LastName, x.Email })
                                .Concat(Entities.Set<OwnerInfo>().Where(x => clientIds.Contains(x.ClientId) && x.IsActive && x.IsCreditEmail)
                                .Select(x => new { x.ClientId, x.FirstName, x.LastName, x.Email })).ToList();
            // Company, customer and credit-code names are loaded once into id-keyed dictionaries;
            // an id with no row yields null in the result rather than an exception.
            var clients = Entities.Set<ClientDetail>().Where(x => clientIds.Contains(x.Id)).ToDictionary(x => x.Id, x => x.CompanyName);
            var customers = Entities.Set<CustomerDetail>().Where(x => customerIds.Contains(x.Id)).ToDictionary(x => x.Id, x => x.CustomerName);
            var lineTypeIds = updates.Where(x => x.LineTypeId.HasValue).Select(x => x.LineTypeId.Value).Distinct().ToList();
            var lineTypes = Entities.Set<CreditCode>().Where(x => lineTypeIds.Contains(x.Id)).ToDictionary(x => x.Id, x => x.CreditCodeName);

            // Inner join: an update whose client has no recipient produces no e-mail, and for
            // example 2 updates for one client with 3 recipients give 6 models.
            return (from update in updates
                    join recipient in recipients on update.ClientId equals recipient.ClientId
                    select new CreditEmailModel
                    {
                        Id = update.CustomerClientId,
                        CustomerName = customers.ContainsKey(update.CustomerId) ? customers[update.CustomerId] : null,
                        CompanyName = clients.ContainsKey(update.ClientId) ? clients[update.ClientId] : null,
                        ClientId = update.ClientId,
                        ClientName = (recipient.FirstName + " " + recipient.LastName).Trim(),
                        Email = recipient.Email,
                        LineType = update.LineTypeId,
                        LineTypeName = update.LineTypeId.HasValue && lineTypes.ContainsKey(update.LineTypeId.Value) ? lineTypes[update.LineTypeId.Value] : null,
                        ModifiedOn = DateTimeOffset.Now
                    }).ToList();
        }
    }
}

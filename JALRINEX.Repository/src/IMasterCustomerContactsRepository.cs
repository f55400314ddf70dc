/*
 * Saves a single customer contact, lists one customer's contacts as view models, and sets an email
 * flag on a contact chosen by its id.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Repository
{
    public interface IMasterCustomerContactsRepository
    {
        int Save(CustomerContact contact);

        IEnumerable<MasterCustomerContactsModel> GetCustomerContactsList(int CustomerId);

        int UpdateEmailFlagForContact(int contactid);
    }
}

/*
 * Declares master customer contact operations: save a contact, list contacts by customer id, and
 * update an email flag by contact id.
 */
using System.Collections.Generic;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public interface IMasterCustomerContacts
    {
        ResponseModel SaveContact(MasterCustomerContactsModel contact);

        IEnumerable<MasterCustomerContactsModel> GetCustomerContactsList(int CustomerId);

        ResponseModel UpdateEmailFlagForContact(int contactid);
    }
}

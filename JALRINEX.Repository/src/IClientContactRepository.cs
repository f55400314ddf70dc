/*
 * Contract for client contacts: a save that returns an int, a bulk delete, and three bulk
 * select/deselect toggles over id arrays (email, online access, credit email). It also reads the
 * contact setup for one client id and produces credit email details from customer credit-code
 * updates.
 */
using System.Collections.Generic;
using JALRINEX.Common;
using JALRINEX.Models;
using System.Data.Entity;
using System.Data.Objects.SqlClient;


namespace JALRINEX.Repository
{
    public interface IClientContactRepository
    {
        int Save(ClientContact clientContact);
        void DeleteClientContact(int[] clientIds);
        void SelectorDeselectEmail(int[] contactIds);
        void SelectorDeselectOnlineAccess(int[] contactIds);
        ClientContactSetupModel GetClientContactList(int clientId);

        void SelectorDeselectCreditEmail(int[] contactIds);

        IEnumerable<CreditEmailModel> GetCreditEmailDetails(IEnumerable<CustomeClientCreditCodeUpdateModel> cust);
    }
}

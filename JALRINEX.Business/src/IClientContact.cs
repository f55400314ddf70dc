/*
 * Declares client contact operations: save one contact, delete by an id array, read a client's
 * contact setup, and three bulk flag updates that each take a sequence of email setup models.
 */
using JALRINEX.Models;
using System.Collections.Generic;

namespace JALRINEX.Business
{
    public interface IClientContact
    {
        ResponseModel Save(ClientContactModel clientContactModel);

        ResponseModel DeleteClientContact(int[] contactIds);

        ClientContactSetupModel GetClientContactList(int clientId);

        ResponseModel SelectorDeselectEmail(IEnumerable<ContactEmailSetupModel> emailModel);

        ResponseModel SelectorDeselectOnlineAccess(IEnumerable<ContactEmailSetupModel> emailModel);

        ResponseModel SelectorDeselectCreditEmail(IEnumerable<ContactEmailSetupModel> emailModel);
    }
}

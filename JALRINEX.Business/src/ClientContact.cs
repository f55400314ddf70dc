/*
 * Handles saving, deleting and listing client contacts, and splits contact email, online-access
 * and credit-email selections between the client-contact and business-owner repositories. Each
 * selection method filters the incoming list by contact type, sends only the matching ContactIds
 * to each repository, and returns a fixed success response. Online access also creates client
 * logins first and mails a setup notification for any logins that were created.
 */
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using JALRINEX.Repository;
using JALRINEX.Business.Common;

namespace JALRINEX.Business
{
    public class ClientContactBusiness : BaseBusiness, IClientContact
    {
        public IClientContactRepository Repository { get; set; }
        public IOwnerInfoRepository OwnerInfoRepository { get; set; }
        public IClientLoginRepository LoginRepository { get; set; }
        public IMasterCustomerRepository MasterCustomerRepository { get; set; }
        public ClientContactBusiness(IClientContactRepository repository, IOwnerInfoRepository ownerInfoRepository, IClientLoginRepository loginRepository, IMasterCustomerRepository masterCustomerRepository)
        {
            this.Repository = repository;
            this.OwnerInfoRepository = ownerInfoRepository;
            this.LoginRepository = loginRepository;
            this.MasterCustomerRepository = masterCustomerRepository;
        }
        public ResponseModel Save(ClientContactModel clientContact)
        {
            // The model is mapped to an entity before saving; the returned id comes from the
            // repository, while the Saved or Updated wording depends only on whether the incoming
            // Id was 0.
            var map = EntityMapper.Map(clientContact);
            var id = this.Repository.Save(map);
            return new ResponseModel { Id = id, Message = "Client Contact " + (clientContact.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = 1 };
        }

        public ResponseModel DeleteClientContact(int[] clientIds)
        {
            this.Repository.DeleteClientContact(clientIds);
            return new ResponseModel { Id = 0, Message = JALRINEXResources.ClientContactDelete, Status = 1 };
        }

        public ClientContactSetupModel GetClientContactList(int clientId)
        {
            return this.Repository.GetClientContactList(clientId);
        }

        public ResponseModel SelectorDeselectEmail(IEnumerable<ContactEmailSetupModel> emailModel)
        {
            // ContactType is lowercased and stripped of hyphens before comparison, so
            // "Client-Contacts" matches the ClientContacts enum name; entries whose type matches
            // neither enum name reach neither repository.
            this.Repository.SelectorDeselectEmail(emailModel.Where(x => x.ContactType.ToLower().Replace("-", "") == GlobalEnums.ContactType.ClientContacts.ToString().ToLower()).Select(x => x.ContactId).ToArray());
            // Only case is ignored here and no hyphens are removed, so the type must otherwise
            // equal the BusinessOwners enum name.
            OwnerInfoRepository.SelectorDeselectEmail(emailModel.Where(x => x.ContactType.ToLower() == GlobalEnums.ContactType.BusinessOwners.ToString().ToLower()).Select(x => x.ContactId).ToArray());
            return new ResponseModel { Id = 0, Message = JALRINEXResources.EmailSetting, Status = 1 };
        }

        public ResponseModel SelectorDeselectOnlineAccess(IEnumerable<ContactEmailSetupModel> emailModel)
        {
            // Logins are created from the whole unfiltered list before any online-access flags are
            // updated; the notification is sent only when the repository returns a non-null,
            // non-empty list.
            var clientLoginModel = LoginRepository.CreateClientLogin(emailModel);
            if (clientLoginModel != null && clientLoginModel.Count > 0)
            {
                EmailServices es = new EmailServices();
                es.SendClientLoginSetupNotification(clientLoginModel);
            }
            this.Repository.SelectorDeselectOnlineAccess(emailModel.Where(x => x.ContactType.ToLower().Replace("-","") == GlobalEnums.ContactType.ClientContacts.ToString().ToLower()).Select(x => x.ContactId).ToArray());
            OwnerInfoRepository.SelectorDeselectOnlineAccess(emailModel.Where(x => x.ContactType.ToLower() == GlobalEnums.ContactType.BusinessOwners.ToString().ToLower()).Select(x => x.ContactId).ToArray());
            return new ResponseModel { Id = 0, Message = JALRINEXResources.ContactOnlineAccess, Status = 1 };
        }

        public ResponseModel SelectorDeselectCreditEmail(IEnumerable<ContactEmailSetupModel> emailModel)
        {
            // Same type split as the email setting: a hyphen-stripped match for client contacts
            // and a case-only match for business owners.
            this.Repository.SelectorDeselectCreditEmail(emailModel.Where(x => x.ContactType.ToLower().Replace("-", "") == GlobalEnums.ContactType.ClientContacts.ToString().ToLower()).Select(x => x.ContactId).ToArray());
            OwnerInfoRepository.SelectorDeselectCreditEmail(emailModel.Where(x => x.ContactType.ToLower() == GlobalEnums.ContactType.BusinessOwners.ToString().ToLower()).Select(x => x.ContactId).ToArray());
            return new ResponseModel { Id = 0, Message = JALRINEXResources.CreditEmailSetting, Status = 1 };
        }
    }
}

/*
 * Records, lists and deletes ineligible set-aside amounts for a client. Save builds an
 * always-active entity, then writes an audit entry under audit code 7. Existing records have their
 * old values captured before the save, and new ones get an insert audit after the save using the
 * id it returns. The list method maps a client's stored rows back to models, and Delete removes
 * one row by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public class InEligibleSetAsideBusiness : BaseModel, IInEligibleSetAside
    {
        public IInEligibleSetAsideRepository Repository { get; set; }
        public IAuditDetailRepository AuditDetailRepository { get; set; }
        public IAuditTrailRepository AuditTrailRepository { get; set; }
        public InEligibleSetAsideBusiness(IInEligibleSetAsideRepository repository, IAuditDetailRepository auditDetailRepository, IAuditTrailRepository auditTrailRepository)
        {
            this.Repository = repository;
            AuditDetailRepository = auditDetailRepository;
            AuditTrailRepository = auditTrailRepository;
        }

        public ResponseModel Save(InEligibleSetAsideModel inEligibleSetAsideModel)
        {

            // IsActive is forced to true and CreatedOn is set to now on every save, whatever the
            // model holds.
            var inEligibleSetAside = new JALRINEX.Models.InEligibleSetAside()
            {
                ClientId = inEligibleSetAsideModel.ClientId,
                Amount = inEligibleSetAsideModel.Amount,
                Id = inEligibleSetAsideModel.Id,
                Description = inEligibleSetAsideModel.Description,
                CreatedBy = inEligibleSetAsideModel.CreatedBy,
                CreatedOn = DateTimeOffset.Now,
                IsActive = true
            };
            // Audit code 7 is used for getAuditDetail and for both audit trail calls, so all three
            // must change together.
            var auditDetail = AuditDetailRepository.getAuditDetail(7);
            // The audit records the first DNS address of this server's host name, not the
            // requester's address.
            string ipaddress = System.Net.Dns.GetHostByName(System.Net.Dns.GetHostName()).AddressList[0].ToString();
            int auditOption = 0;
            // Old values are fetched by id before Repository.Save overwrites them. Any Id of 0 or
            // below falls to the else branch and is audited as an insert.
            if (inEligibleSetAsideModel.Id > 0)
            {
                var oldvalues = AuditTrailRepository.GetIneligibleData(inEligibleSetAsideModel.Id);
                AuditTrailRepository.SaveAuditTrail(auditDetail, oldvalues, inEligibleSetAside, ipaddress, inEligibleSetAsideModel.Id, 7);
            }
            else
            {
                auditOption = 1;
            }
            // id is the repository's result. It is used both for the insert audit and as the
            // response Id.
            int id = this.Repository.Save(inEligibleSetAside);
            if (auditOption == 1)
            {
                AuditTrailRepository.InsertAuditTrail(auditDetail, inEligibleSetAside, ipaddress, id, 7);
            }

            return new ResponseModel()
            {
                Id = id,
                Message = "Ineligible Set Asides " + (inEligibleSetAsideModel.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = 1
            };
        }

        public IEnumerable<InEligibleSetAsideModel> GetInEligibleSetAsideList(int clientId)
        {
            // The query is materialised with ToList, so the repository is read once, here.
            return this.Repository.GetInEligibleSetAsideList(clientId).Select(inEligibleSetAside => new InEligibleSetAsideModel()
            {
                Id = inEligibleSetAside.Id,
                Amount = inEligibleSetAside.Amount,
                Description = inEligibleSetAside.Description,
                ClientId = inEligibleSetAside.ClientId
            }).ToList();
        }


        public ResponseModel Delete(int id)
        {
            this.Repository.Delete(id);
            // Status is always 1 here; no result from the repository is checked.
            return new ResponseModel() { Id = id, Message = "InEligibleSetAside Amount " + JALRINEXResources.Deleted, Status = 1 };
        }
    }
}

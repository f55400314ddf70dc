/*
 * Saves client eligibility criteria and records each save in the audit trail. The model is mapped
 * to an entity, the local machine's first IP address is resolved, and audit detail set 8 is
 * loaded. An existing record (Id > 0) has its stored version read and a change audit written
 * before the save. A new record is saved first, and an insert audit is then written with the id
 * the save returned. The read method maps the repository entity back to a model, and the type
 * lookup is built from the EligibilityCriteriaType enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Net;

namespace JALRINEX.Business
{
    public class EligibilityCriteria : BaseBusiness, IEligibilityCriteria
    {
        public IEligibilityCriteriaRepository Repository { get; set; }
        public IAuditTrailRepository AuditTrailRepository { get; set; }
        public IAuditDetailRepository AuditDetailRepository { get; set; }
        public  EligibilityCriteria(IEligibilityCriteriaRepository repository, IAuditTrailRepository auditTrailRepository, IAuditDetailRepository auditDetailRepository)
        {
            this.Repository = repository;
            this.AuditTrailRepository = auditTrailRepository;
            this.AuditDetailRepository = auditDetailRepository;
        }
        public ResponseModel SaveEligiblityCriteria(EligibilityCriteriaModel eligiblityCriteriaModel)
        
        {
            // Audit Trail--Start
            var newValue = EntityMapper.Map(eligiblityCriteriaModel);
            // Resolves the host name of the machine running this code and takes the first address
            // of its entry; that address is stored with the audit rows.
            string strHostName = Dns.GetHostName();
            IPHostEntry ipHost = Dns.GetHostByName(strHostName);
            string strIPAddress = ipHost.AddressList[0].ToString();
            IEnumerable<AuditDetail> auditDetailsCollection = AuditDetailRepository.getAuditDetail(8);
            int IsAdd = 0;
            // The stored version has to be read before the save below overwrites it, or the audit
            // would compare the new values with themselves.
            if (eligiblityCriteriaModel.Id > 0)
            {
                EligiblityCriteria oldValue = AuditTrailRepository.GetEligiblityCriteria(eligiblityCriteriaModel.Id);
                AuditTrailRepository.SaveAuditTrail(auditDetailsCollection, oldValue, newValue, strIPAddress, newValue.Id, 8);
            }
            else
            {
                IsAdd = 1;
            }
            //Audit Trail--end


            int id = this.Repository.SaveEligiblityCriteria(newValue);


            // A new record's audit waits until after the save because only then is its id known.
            if (IsAdd == 1)
            {
                AuditTrailRepository.InsertAuditTrail(auditDetailsCollection, newValue, strIPAddress, id, 8);
            }


            // An incoming Id of 0 gives the Saved wording, and anything else gives Updated.
            return new ResponseModel()
            {
                Id = id,
                Message = "Eligiblity Criteria For Client " + (eligiblityCriteriaModel.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = 1
            };
        }
        public EligibilityCriteriaModel GetEligibilityCriteria(int type, int id)
        {
            return EntityMapper.Map(this.Repository.GetEligibilityCriteria(type, id));
        }

        public IEnumerable<BaseLookup> GetEligibilityCriteriaTypes()
        {
            return Enum.GetValues(typeof(GlobalEnums.EligibilityCriteriaType)).Cast<GlobalEnums.EligibilityCriteriaType>().Select(x => new BaseLookup
            {
                text = x.GetDescription(),
                value = Convert.ToInt32(x).ToString()
            });
        }

    }
}

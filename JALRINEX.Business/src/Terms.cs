/*
 * Maintains payment terms. Save rejects a duplicate reported by the repository and builds the
 * entity by hand, with a null Days or DiscountPercent stored as 0. It records an audit trail
 * around the repository save. The list and lookup methods reshape repository rows into models or
 * value/text pairs, and the other methods pass repository results straight through.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using JALRINEX.Models;
using JALRINEX.Repository;

#endregion

namespace JALRINEX.Business
{
    public class TermsBusiness : BaseBusiness, ITerms
    {
        public ITermsRepository Repository { get; set; }
        public IAuditTrailRepository AuditTrailRepository { get; set; }
        public IAuditDetailRepository AuditDetailRepository { get; set; }
        public TermsBusiness(ITermsRepository repository, IAuditTrailRepository audittrailRepository, IAuditDetailRepository auditDetailRepository)
        {
            Repository = repository;
            AuditTrailRepository = audittrailRepository;
            AuditDetailRepository = auditDetailRepository;
        }

        public ResponseModel Save(TermsModel terms)
        {
            // A true result stops before any audit or save and returns Failed with Id 0.
            if (Repository.GetTermsByName(terms.Id, terms.Name))
            {
                return new ResponseModel() { Id = 0, Message = JALRINEXResources.TermsExists, Status = (int)GlobalEnums.TransactionStatus.Failed };
            }

            Models.Terms term = new Models.Terms()
            {
                TermsName = terms.Name,
                Id = terms.Id,
                Days = terms.Days.GetValueOrDefault(),
                DiscountPercent = terms.DiscountPercent.GetValueOrDefault(),
                CreatedBy = terms.CreatedBy,
                CreatedOn = System.DateTimeOffset.Now,
                IsActive = terms.IsActive ? true : false
            };

            IEnumerable<AuditDetail> lstDetail = AuditDetailRepository.getAuditDetail((int)GlobalEnums.AuditHeader.Administration_Terms);
            // The first address resolved for the local host name is stored with each audit entry.
            string userIp = System.Net.Dns.GetHostByName(System.Net.Dns.GetHostName()).AddressList[0].ToString();
            var value = 0;
            int result;
            // Updates are audited before saving, so the stored values can still be read as the
            // before side. A new term (Id 0) instead sets value, which writes an insert audit
            // after the save using the id that Save returns. A negative Id gets no audit.
            if (terms.Id > 0)
            {
                Models.Terms beforeupdate = AuditTrailRepository.GetTermsValue(term);
                AuditTrailRepository.SaveAuditTrail(lstDetail, beforeupdate, term, userIp, term.Id, (int)GlobalEnums.AuditHeader.Administration_Terms);
            }
            else if (terms.Id == 0)
            {
                value = 1;
            }

            result = Repository.Save(term);

            if (value == 1)
            {
                AuditTrailRepository.InsertAuditTrail(lstDetail, term, userIp, result, (int)GlobalEnums.AuditHeader.Administration_Terms);
            }

            // Id echoes the request, so a new term reports 0 and not the id Save returned.
            return new ResponseModel() { Id = terms.Id, Message = "Terms Name " + (terms.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = (int)GlobalEnums.TransactionStatus.Success };
        }

        public IEnumerable<TermsModel> GetTermsList()
        {
            // The list is materialized with ToList, and ActiveText carries IsActive as the text
            // "true" or "false".
            return Repository.GetTermsList().Select(terms => new TermsModel()
            {
                Id = terms.Id,
                Name = terms.TermsName,
                Days = terms.Days,
                IsActive = terms.IsActive,
                DiscountPercent = terms.DiscountPercent,
                ActiveText = terms.IsActive ? "true" : "false"

            }).ToList();
        }
        public decimal? GetDiscountForTerm(int TermId)
        {
            return Repository.GetDiscountForTerm(TermId);
        }
        public IEnumerable<BaseLookup> GetTermsListForLookup()
        {
            // Keeps only active terms, materialized with ToList. Each lookup's value is the Id as
            // text.
            return Repository.GetTermsList().Where(rep => rep.IsActive.Equals(true)).Select(terms => new BaseLookup()
            {
                value = terms.Id.ToString(),
                text = terms.TermsName

            }).ToList();
        }
        public IEnumerable<TermChangeListModel> GetInvoiceforTermChanges(int clientId, int customerId, string invoiceNo = "")
        {
            return Repository.GetInvoiceforTermChanges(clientId, customerId, invoiceNo);
        }

        public IEnumerable<BaseLookup> getInvoiceNoLookup(int ClientId, int CustomerId)
        {
            return Repository.getInvoiceNoLookup(ClientId, CustomerId);
        }
    }
}

/*
 * Handles invoice saving, deletion and invoice lookups. InsertInvoice first rejects an invoice
 * number the repository reports as already present for the client. It then maps the model to an
 * Invoice entity with call-specific values, sets the ineligibility fields from IsEligible, saves,
 * and turns the repository's result code into a response. DeleteInvoice turns the repository's
 * count into success or error. The remaining methods pass straight through to the invoice
 * repository.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public class InvoiceBusiness : IInvoice
    {
        public IInvoiceRepository Repository { get; set; }
        public IAuditDetailRepository AuditDetailRepository { get; set; }
        public IAuditTrailRepository AuditTrailRepository { get; set; }

        public InvoiceBusiness(IInvoiceRepository invoice, IAuditTrailRepository auditTrailRepository, IAuditDetailRepository auditDetailRepository)
        {
            this.Repository = invoice;
            this.AuditTrailRepository = auditTrailRepository;
            this.AuditDetailRepository = auditDetailRepository;
        }

        public ResponseModel InsertInvoice(InvoiceModel inv)
        {
            // When the number is reported present, nothing is mapped or saved, and Status 0 comes
            // back with Id 0.
            if (Repository.IsInvoiceNoPresent(inv.Id, inv.InvoiceNo, inv.ClientId))
            {
                return new ResponseModel()
                {
                    Id = 0,
                    Message = JALRINEXResources.InvoiceNoExists,
                    Status = 0
                };
            }
            // A local AutoMapper configuration is built on every call. This invoice's values are
            // baked into the map through UseValue.
            var config = new MapperConfiguration(x => x.CreateMap<InvoiceModel, JALRINEX.Models.Invoice>()
                  .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))
                  .ForMember(y => y.IsActive, y => y.UseValue(true))
                  .ForMember(y => y.InvoiceDueDate, y => y.UseValue(inv.DueDate))
                  .ForMember(y => y.TermsId, y => y.UseValue(inv.TermId))
                   .ForMember(y => y.InEligibleId, y => y.UseValue(inv.InEligiblityId))
                  .ForMember(y => y.PONumber, y => y.UseValue(inv.PONumber == "Not Provided" ? inv.PONumberCustom : inv.PONumber)));
            // The mapping targets a fresh Invoice. For PONumber, the value "Not Provided" means
            // the custom text is used instead: PONumber "Not Provided" with PONumberCustom "PO-17"
            // stores "PO-17", while any other PONumber is stored as given.
            var invoice = config.CreateMapper().Map<InvoiceModel, JALRINEX.Models.Invoice>(inv, new JALRINEX.Models.Invoice());
            // Ineligible invoices get the current time as their ineligible date. Eligible ones
            // have both the date and the reason id cleared, which replaces the InEligiblityId
            // mapped above.
            if(!invoice.IsEligible)
            {
                invoice.InEligibleDate = DateTimeOffset.Now;
            }
            else
            {
                invoice.InEligibleDate = null;
                invoice.InEligibleId = null;
            }

            int res = Repository.Save(invoice);
            // A negative result means the save failed, and the response carries no Id. Zero or a
            // positive result counts as success and is returned as the Id.
            if (res < 0)
            {
                return new ResponseModel()
                {
                    Message = "Error Saving/Updating Invoice ",
                    Status = 0

                };
            }
            return new ResponseModel()
            {
                Id = res,
                Message = "Invoice " + (inv.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated),
                Status = 1
            };


        }

        public ResponseModel DeleteInvoice(int InvoiceId)
        {
            int res = Repository.DeleteInvoice(InvoiceId);
            ResponseModel rm = new ResponseModel();
            // A result of zero or below is reported as an error with Id 0; above zero, the deleted
            // invoice's id is echoed back.
            if (res > 0)
            {
                rm.Id = InvoiceId;
                rm.Message = JALRINEXResources.InvoiceDeleteSuccess;
                rm.Status = 1;
            }
            else
            {
                rm.Id = 0;
                rm.Message = JALRINEXResources.InvoiceDeleteError;
                rm.Status = 0;
            }
            return rm;
        }

        public IEnumerable<InvoiceEligibilityListModel> getInvoiceListForClientMaintenance(InvoiceEligibilityModel invoicesearch)
        {
            return this.Repository.getInvoiceListForClientMaintenance(invoicesearch);

        }
        public IEnumerable<BaseLookup> getCustomerLookUpforInvoiceEligibility(int ClientId)
        {
            return this.Repository.getCustomerLookUpforInvoiceEligibility(ClientId);
        }

        public IEnumerable<BaseLookup> getInvoiceNoLookup(int ClientId, int CustomerId)
        {
            return this.Repository.getInvoiceNoLookup(ClientId, CustomerId);
        }
        public IEnumerable<InvoiceLookup> getInvoiceLookup(string name)
        {
            return this.Repository.getInvoiceLookup(name);
        }
        public InvoiceSearchModel getInvoiceDetails(int InvoiceId)
        {
            return this.Repository.getInvoiceDetails(InvoiceId);
        } 
    }
}

/*
 * Supplies lookups and queries for client cash entry: a combined lookup of received-from options
 * and active reason codes, the customers tied to a client, and the invoices open to cash
 * application. Apart from building the lookup, each method hands its arguments to one of the three
 * injected repositories.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
namespace JALRINEX.Business
{
    public class ClientCashBusiness : BaseModel, IClientCash
    {
        public INonFactoredRepository ReasonCodeRepository { get; set; }
        public ICustomerClientRelationshipRepository CustomerClientRelationshipRepository { get; set; }   

        public IInvoiceRepository InvoiceRepository { get; set; }

        public ClientCashBusiness(INonFactoredRepository reasonCodeRepository, ICustomerClientRelationshipRepository customerClientRelationshipRepository,IInvoiceRepository invoiceRepository)
        {
            ReasonCodeRepository = reasonCodeRepository;
            CustomerClientRelationshipRepository = customerClientRelationshipRepository;
            InvoiceRepository = invoiceRepository;
        }

      

        /// <summary>
        /// Received-from entries cover every value of the ReceivedFrom enum, with the member name
        /// as text and its numeric value as a string, so a member with value 3 gives "3". Reason
        /// codes keep only rows whose IsActive is true and are keyed by Id. Both lists are ordered
        /// by text. Because OrderBy is deferred, the filtering and sorting run when the lists are
        /// enumerated.
        /// </summary>
        public ClientCashLookupModel GetClientCashLookup()
        {
            return new ClientCashLookupModel()
            {
                ReceivedFromList = (from GlobalEnums.ReceivedFrom x in Enum.GetValues(typeof(GlobalEnums.ReceivedFrom))
                                   select new BaseLookup { text = x.ToString(), value = Convert.ToInt32(x).ToString() }).OrderBy(x=> x.text),
                ReasonCodeList = (from y in ReasonCodeRepository.Get().Where(x => x.IsActive == true)
                                 select new BaseLookup { text = y.ReasonCodeName, value = y.Id.ToString() }).OrderBy(x => x.text),
            };
        }

        public ClientMaintenanceClientLookupModel GetCustomerbyClient(int clientId)
        {
            return CustomerClientRelationshipRepository.GetCustomerByClient(clientId);
        }

        /// <summary>
        /// invoiceNo defaults to an empty string and is passed on unchanged, together with both
        /// ids.
        /// </summary>
        public IEnumerable<ClientCashInvoiceModel> GetInvoiceforCashApplication(int clientId, int customerId, string invoiceNo = "")
        {
            return InvoiceRepository.GetInvoiceforCashApplication(clientId, customerId, invoiceNo);
        }
    }
}

/*
 * Passes requests for non-factored customer lists, non-factored invoice lists, and the customer
 * names of a client straight to the non-factored invoice repository.
 */
using System.Collections.Generic;
using JALRINEX.Models;
using JALRINEX.Repository;

namespace JALRINEX.Business
{
    public class NonFactoredInvoice : BaseBusiness, INonFactoredInvoice
    {
        /// <summary>
        /// Set by the constructor; each of the three methods reads through it and returns the
        /// repository's result unchanged.
        /// </summary>
        public INonFactoredInvoiceRepository Repository { get; set; }
        public NonFactoredInvoice(INonFactoredInvoiceRepository repository)
        {
            this.Repository = repository;
        }
       
        /// <summary>
        /// The customer and invoice lists below take the same search model and differ only in which
        /// repository query runs.
        /// </summary>
        public IEnumerable<NonFactoredInvoiceListModel> GetNonFactoredFilteredCustomerList(NonFactoredInvoiceModel nonfactor)
        {
           
            return this.Repository.GetNonFactoredFilteredCustomerList(nonfactor);

        }

        public IEnumerable<NonFactoredInvoiceListModel> GetNonFactoredFilteredInvoiceList(NonFactoredInvoiceModel nonfactor)
        {
            return this.Repository.GetNonFactoredFilteredInvoiceList(nonfactor);

        }

        public IEnumerable<BaseLookupInt> GetCustomerNameList(int ClientId)
        {
            return this.Repository.GetCustomerNameList(ClientId);

        }


     

    }
}

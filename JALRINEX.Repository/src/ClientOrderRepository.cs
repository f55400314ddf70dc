using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;

namespace JALRINEX.Repository
{
    /// <summary>
    /// Customer look-ups and the order list of the client order screen; the generic type is the
    /// screen model, the queries go through the entities of its own JALRINEX context.
    /// </summary>
    public class ClientOrderRepository : EntityFrameworkRepository<ClientOrderModel, int>, IClientOrderRepository
    {
        public DbContext Entities { get; set; }

        public ClientOrderRepository()
        {
            Entities = new JALRINEXEntities();
            DbContext = Entities;
        }

        /// <summary>
        /// Active, not archived orders with their customer and terms, newest first. Dates and
        /// amounts are turned into text after the rows are read.
        /// </summary>
        public IEnumerable<ClientOrderModel> GetClientOrderList()
        {
            return (from order in Entities.Set<Order>().Where(x => x.IsActive == true && x.IsArchive == false)
                    join customer in Entities.Set<CustomerDetail>() on order.CustomerId equals customer.Id
                    join terms in Entities.Set<Terms>() on order.TermsId equals terms.Id
                    orderby order.Id descending
                    select new
                    {
                        order.Id,
                        customer.CustomerName,
                        customer.CustomerNo,
                        customer.Phone,
                        order.PONumber,
                        order.ClientLogNo,
                        order.ShipDate,
                        order.CancelDate,
                        terms.TermsName,
                        order.OrderAmount,
                        order.JALRINEXDecisionNo
                    }).AsEnumerable().Select(x => new ClientOrderModel()
                    {
                        Id = x.Id,
                        CustomerName = x.CustomerName,
                        CustomerNumber = x.CustomerNo,
                        Phone = x.Phone,
                        PONumber = x.PONumber,
                        ClientLogNumber = x.ClientLogNo,
                        ShipDate = x.ShipDate.HasValue ? x.ShipDate.Value.ToString("MM/dd/yyyy") : null,
                        CancelDate = x.CancelDate.HasValue ? x.CancelDate.Value.ToString("MM/dd/yyyy") : null,
                        Terms = x.TermsName,
                        OrderAmount = x.OrderAmount.HasValue ? x.OrderAmount.Value.ToString("0.00") : null,
                        JALRINEXDecisionNumber = x.JALRINEXDecisionNo
                    });
        }

        /// <summary>
        /// Active, numbered customers whose cleaned phone contains the (already cleaned) phone
        /// and whose city, state, country or postal code contains the CSCP text; a filter left
        /// empty is not applied.
        /// </summary>
        public IEnumerable<ClientOrderModel> GetCustomerFilteredList(ClientOrderCustomerFilteredModel SearchValue)
        {
            string phone = string.IsNullOrEmpty(SearchValue.Phone) ? null : SearchValue.Phone.Trim();
            string cscp = string.IsNullOrEmpty(SearchValue.CSCP) ? null : SearchValue.CSCP.ToLower().Trim();
            return (from customer in Entities.Set<CustomerDetail>().Where(x => x.IsActive == true && x.CustomerNo != null)
                    join cleaned in Entities.Set<CustomerCleanedAddress>() on (int?)customer.Id equals cleaned.CustomerId into cleanedAddresses
                    from cleaned in cleanedAddresses.DefaultIfEmpty()
                    where (phone == null || cleaned.Phone.Contains(phone))
                       && (cscp == null || customer.City.ToLower().Contains(cscp) || customer.State.ToLower().Contains(cscp)
                           || customer.Country.ToLower().Contains(cscp) || customer.Zip.ToLower().Contains(cscp) || customer.PostalCode.ToLower().Contains(cscp))
                    select new ClientOrderModel()
                    {
                        Id = customer.Id,
                        CustomerName = customer.CustomerName,
                        CustomerNumber = customer.CustomerNo,
                        Phone = customer.Phone,
                        CleanedPhone = cleaned.Phone,
                        Address = customer.Address1,
                        City = customer.City,
                        State = customer.State,
                        Country = customer.Country,
                        Zip = customer.Zip
                    }).ToList();
        }

        /// <summary>
        /// The customer with this id (the parameter holds the id chosen from the name list).
        /// </summary>
        public IEnumerable<ClientOrderModel> SelectCustomerByName(int customerName)
        {
            return SelectCustomer(customerName);
        }

        public IEnumerable<ClientOrderModel> SelectCustomerByNumber(int customerId)
        {
            return SelectCustomer(customerId);
        }

        private IEnumerable<ClientOrderModel> SelectCustomer(int customerId)
        {
            return Entities.Set<CustomerDetail>().Where(x => x.Id == customerId && x.IsActive == true)
                .Select(customer => new ClientOrderModel()
                {
                    Id = customer.Id,
                    CustomerName = customer.CustomerName,
                    CustomerNumber = customer.CustomerNo,
                    Phone = customer.Phone,
                    Address = customer.Address1,
                    City = customer.City,
                    State = customer.State,
                    Country = customer.Country,
                    Zip = customer.Zip
                }).ToList();
        }
    }
}

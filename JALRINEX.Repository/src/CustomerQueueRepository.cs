/*
 * Searches customer records and lists the orders that are waiting on a customer. Both search
 * methods lowercase and trim each field and its request value, combine the field tests with OR,
 * and keep only active customers that already have a customer number. Their matches are projected
 * into CustomerQueueModel and returned as deferred queries. GetCustomerList goes the other way: it
 * lists orders whose customer has no customer number yet, and it loads the rows before returning
 * them. As in the client-list repository, the constructor gives one context to both Entities and
 * the inherited DbContext.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using JALRINEX.Models;
using JALRINEX.Common;

namespace JALRINEX.Repository
{
    public class CustomerQueueRepository : EntityFrameworkRepository<Order, int>,ICustomerQueueRepository
    {

        public DbContext Entities { get; set; }
        public CustomerQueueRepository()
        {
            Entities = new JALRINEXEntities();
            // The inherited repository members and the queries below work on this one context.
            DbContext = Entities;
        }

        public IEnumerable<CustomerQueueModel> GetCustomerSearchResult(CustomerQueueModel model)
        {
            // A customer is returned if any single field matches. The name must start with the
            // request while the other fields only need to contain it. CustomerQueueModel serves as
            // both the request and the result: the *Request properties are read, and the result
            // fields are filled from the customer. The postal code is matched against PostalCode,
            // but the result carries Zip, and Province is searched but not returned.
            return Entities.Set<CustomerDetail>().Where(x => (x.CustomerName.ToLower().Trim().StartsWith(model.CustomerNameRequest.ToLower().Trim()) || //Customer Name search starts with
                                                                            x.Address1.ToLower().Trim().Contains(model.Address1Request.ToLower().Trim()) || //Address Line 1 search contains
                                                                            x.Address2.ToLower().Trim().Contains(model.Address2Request.ToLower().Trim())   || //Address Line 2 search contains
                                                                            x.Phone.ToLower().Trim().Contains(model.PhoneNoRequest.ToLower().Trim())   || //Phone number search contains
                                                                            x.City.ToLower().Trim().Contains(model.CityRequest.ToLower().Trim())   || //City search contains
                                                                            x.State.ToLower().Trim().Contains(model.StateRequest.ToLower().Trim()) || //State search contains
                                                                            x.Country.ToLower().Trim().Contains(model.CountryRequest.ToLower().Trim())    || //Country search contains
                                                                            x.Province.ToLower().Trim().Contains(model.ProvinceRequest.ToLower().Trim())    || //Province search contains
                                                                            x.PostalCode.ToLower().Trim().Contains(model.CountryPostalCodeRequest.ToLower().Trim())) //Zip search contains
                                                                            && x.CustomerNo != null && x.IsActive == true).Select(customerDetail => new CustomerQueueModel()
                                                                            {
                                                                                CustomerId = customerDetail.Id,
                                                                                CustomerNameResult = customerDetail.CustomerName,
                                                                                CustomerNo = customerDetail.CustomerNo,
                                                                                Address1 = customerDetail.Address1,
                                                                                Address2 = customerDetail.Address2,
                                                                                State = customerDetail.State,
                                                                                Zip = customerDetail.Zip,
                                                                                Country = customerDetail.Country,
                                                                                City = customerDetail.City,
                                                                                Phone = customerDetail.Phone,
                                                                                IsDBA = customerDetail.IsDBA,
                                                                                ReferenceId = customerDetail.ReferenceId
                                                                            });
        }

        public IEnumerable<CustomerQueueModel> GetMasterCustomerList(string name, string phone, string cityStateZip)
        {
            // One cityStateZip value is tested against City, State and Zip, so a single term such
            // as a state code can match any of the three. Here the name is matched by Contains,
            // not StartsWith as in the queue search, and any one match is enough.
            return Entities.Set<CustomerDetail>().Where(x => (x.CustomerName.ToLower().Trim().Contains(name.ToLower().Trim()) || //Customer Name search contains
                                                                            x.Phone.ToLower().Trim().Contains(phone.ToLower().Trim()) || //Phone number search contains
                                                                            x.City.ToLower().Trim().Contains(cityStateZip.ToLower().Trim()) || //City search contains
                                                                            x.State.ToLower().Trim().Contains(cityStateZip.ToLower().Trim()) || //State search contains
                                                                            x.Zip.ToLower().Trim().Contains(cityStateZip.ToLower().Trim())) //Zip search contains
                                                                            && x.CustomerNo != null && x.IsActive == true).Select(customerDetail => new CustomerQueueModel()
                                                                            {
                                                                                CustomerId = customerDetail.Id,
                                                                                CustomerNameResult = customerDetail.CustomerName,
                                                                                CustomerNo = customerDetail.CustomerNo,
                                                                                Address1 = customerDetail.Address1,
                                                                                Address2 = customerDetail.Address2,
                                                                                State = customerDetail.State,
                                                                                Zip = customerDetail.Zip,
                                                                                Country = customerDetail.Country,
                                                                                City = customerDetail.City,
                                                                                Phone = customerDetail.Phone,
                                                                                IsDBA = customerDetail.IsDBA,
                                                                                ReferenceId = customerDetail.ReferenceId
                                                                            });
        }

        /// <summary>
        /// The customer queue: active, unarchived orders whose customer is active but has no
        /// customer number yet, with the client, the new customer's address and the order's
        /// decision status; oldest order first.
        /// </summary>
        public IEnumerable<CustomerQueueModel> GetCustomerList()
        {
            // The inner joins drop orders whose client or customer row is missing. Reason code and
            // status are left joins through DefaultIfEmpty, so an order with no ReasonCodeId, or a
            // reason code with no StatusId, still appears with a null DecisionStatus. The int?
            // casts line up the key types with the nullable foreign keys. The customer-number and
            // active checks leave out customers that already have a number, which are the ones the
            // search methods return.
            return (from order in Entities.Set<Order>()
                    join client in Entities.Set<ClientDetail>() on order.ClientId equals client.Id
                    join customer in Entities.Set<CustomerDetail>() on order.CustomerId equals customer.Id
                    join reason in Entities.Set<ReasonCodes>() on order.ReasonCodeId equals (int?)reason.Id into reasons
                    from reason in reasons.DefaultIfEmpty()
                    join status in Entities.Set<OrderStatus>() on reason.StatusId equals (int?)status.Id into statuses
                    from status in statuses.DefaultIfEmpty()
                    where order.IsActive && !order.IsArchive && customer.IsActive && customer.CustomerNo == null
                    orderby order.OrderDate
                    select new CustomerQueueModel
                    {
                        // Id holds the order's id here, while OrdCustomerId holds the customer's.
                        // This query fills CustomerName, whereas the search methods fill
                        // CustomerNameResult.
                        Id = order.Id,
                        OrdClientId = order.ClientId,
                        OrdCustomerId = order.CustomerId,
                        Date = order.OrderDate,
                        ClientName = client.CompanyName,
                        CustomerName = customer.CustomerName,
                        CustomerStatus = customer.StatusDesc,
                        CancelDate = order.CancelDate,
                        OrderAmount = order.OrderAmount,
                        DecisionStatus = status.StatusName,
                        Address1 = customer.Address1,
                        Address2 = customer.Address2,
                        City = customer.City,
                        State = customer.State,
                        Country = customer.Country,
                        Zip = customer.Zip,
                        Phone = customer.Phone,
                        IsDBA = customer.IsDBA,
                        ReferenceId = customer.ReferenceId
                    }).ToList();
        }
    }
}

/*
 * Manages customer records: it saves customers with seven-digit customer numbers and attaches a
 * cleaned copy of the name, address and phone to each one. It also matches customers submitted for
 * a client against the stored cleaned addresses. Save rejects a phone number already in use,
 * builds the cleaned record through AddressCleaner and writes an audit trail for the credit
 * insurance row. SaveClientCustomer first tries to match on the cleaned phone, then on name and
 * address, and it either returns the existing customer or calls CreateCustomer. The remaining
 * methods pass their arguments straight to the injected repositories, which the constructor sets
 * once.
 */
using AutoMapper;
using JALRINEX.Common;
using JALRINEX.Models;
using static JALRINEX.Models.GlobalEnums;
using JALRINEX.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace JALRINEX.Business
{
    /// <summary>
    /// Every collaborator arrives through the constructor, and the methods read them only through
    /// these properties.
    /// </summary>
    public class CustomerDetailBusiness : BaseBusiness, ICustomerDetail
    {
        public ICustomerDetailRepository Repository { get; set; }
        public ICustomerCreditInsuranceRepository CreditInsuranceRepository { get; set; }
        public IMasterClientSetupRepository ClientSetupRepository { get; set; }
        public ICustomerCleanedAddressRepository CleanedAddressRepository { get; set; }
        public IAddressCleaner AddressCleaner { get; set; }
        public ICreditCodeRepository CreditCodeRepository { get; set; }
        public ICustomerContactRepository CustomerContactRepository { get; set; }
        public IAuditTrailRepository AuditTrailRepository { get; set; }
        public IAuditDetailRepository AuditDetailRepository { get; set; }
        public CustomerDetailBusiness(ICustomerDetailRepository repository,
            ICustomerCreditInsuranceRepository customerCreditInsuranceRepository,
            IMasterClientSetupRepository clientSetupRepository,
            IAddressCleaner addressCleaner, ICustomerCleanedAddressRepository cleanedAddressRepository,
            ICreditCodeRepository creditCodeRepository,
             ICustomerContactRepository customerContactRepository
            , IAuditTrailRepository auditTrailRepository,
            IAuditDetailRepository auditDetailRepository)
        {
            Repository = repository;
            CreditInsuranceRepository = customerCreditInsuranceRepository;
            ClientSetupRepository = clientSetupRepository;
            AddressCleaner = addressCleaner;
            CleanedAddressRepository = cleanedAddressRepository;
            CreditCodeRepository = creditCodeRepository;
            // The injected contact repository is set on Repository rather than on this class's own
            // property, so this line has to run after Repository is assigned above.
            this.Repository.CustomerContactRepository = customerContactRepository;
            AuditTrailRepository = auditTrailRepository;
            AuditDetailRepository = auditDetailRepository;
        }

        /// <summary>
        /// A new customer gets a new number from the last stored one; an existing Id keeps its
        /// stored number. For example, last "0001234" becomes "0001235". int.Parse throws if the
        /// stored number is empty or not numeric.
        /// </summary>
        public ResponseModel Save(CustomerDetailModel CustomerDetailModel)
        {
            //Add 1 to customerNo
            CustomerDetailModel.CustomerNo = CustomerDetailModel.Id > 0 ? this.Repository.GetCustomerNumberforCustomer(CustomerDetailModel.Id) : string.Format("{0:0000000}", int.Parse(this.Repository.GetLastCustomerNo()) + 1);
            // When CustomerType is true, the phone is kept as entered; otherwise FormattedPhone
            // replaces it before mapping, so the duplicate check and the cleaned phone both use
            // the replaced value.
            CustomerDetailModel.Phone = CustomerDetailModel.CustomerType ? CustomerDetailModel.Phone : CustomerDetailModel.FormattedPhone;
            var customerDetail = EntityMapper.Map(CustomerDetailModel);
            customerDetail.CustomerNo = string.Format("{0:0000000}", customerDetail.CustomerNo);
            if (CustomerDetailModel.CreditInsurance != null)
            {
                CustomerCreditInsurance custCreditInsurancem = EntityMapper.Map(CustomerDetailModel.CreditInsurance);
                // A CreditCodeId of 0 is treated as no credit code and stored as null.
                if (custCreditInsurancem.CreditCodeId == 0)
                {
                    custCreditInsurancem.CreditCodeId = null;
                }
                // The insurance row takes its creator from the customer entity, so both rows
                // record the same CreatedBy.
                custCreditInsurancem.CreatedBy = customerDetail.CreatedBy;
                customerDetail.CustomerCreditInsurances.Add(custCreditInsurancem);
            }

            // An empty phone or the placeholder 555-555-5555 skips the duplicate lookup, so many
            // customers may share them. The lookup receives the model's Id together with its
            // phone.
            if (!string.IsNullOrEmpty(customerDetail.Phone) && customerDetail.Phone != "555-555-5555" && this.Repository.GetCustomerByPhone(CustomerDetailModel.Id, CustomerDetailModel.Phone))
            {
                // The customer is rejected here before anything is saved, although a customer
                // number was already worked out on the first line.
                return new ResponseModel { Id = 0, Message = JALRINEXResources.CustomerPhoneExits, Status = 0 };
            }
            else
            {

                // A local AutoMapper configuration is built on every call, immediately before its
                // use, and it captures this customer's cleaned values through UseValue.
                var mapper = new MapperConfiguration(x =>
                x.CreateMap<Models.CustomerDetail, CustomerCleanedAddress>()
                    .ForMember(y => y.CustomerName, y => y.UseValue(AddressCleaner.CleanName(customerDetail.CustomerName)))
                    .ForMember(y => y.Address1, y => y.UseValue(AddressCleaner.CleanAddress(customerDetail.Address1)))
                    .ForMember(y => y.Address2, y => y.UseValue(customerDetail.Address2 != null ? AddressCleaner.CleanAddress(customerDetail.Address2) : null))
                    .ForMember(y => y.Phone, y => y.UseValue(AddressCleaner.CleanPhone(customerDetail.Phone)))).CreateMapper();

                // The cleaned record is added to the customer's collection, so it is stored by the
                // same Repository.Save call as the customer.
                var cleanedAddress = mapper.Map<Models.CustomerDetail, CustomerCleanedAddress>(customerDetail, new CustomerCleanedAddress());
                customerDetail.CustomerCleanedAddresses.Add(cleanedAddress);
                // The host address is the first entry that DNS returns for this machine, and it is
                // recorded with the audit trail.
                string hostAddress = Dns.GetHostByName(Dns.GetHostName()).AddressList[0].ToString();
                // The same audit code 11 is passed here and to InsertAuditTrail, so the detail set
                // and the trail entry stay paired.
                IEnumerable<AuditDetail> addCustomerAuditDetails = AuditDetailRepository.getAuditDetail(11);
                var ret = this.Repository.Save(customerDetail);
                // The audited values are those of the credit insurance row, which exists only when
                // the model supplied CreditInsurance; without it there is nothing to audit. The
                // customer id is read from that row, so it must have been filled in by the save.
                if (customerDetail.CustomerCreditInsurances.Any())
                    AuditTrailRepository.InsertAuditTrail(addCustomerAuditDetails, customerDetail.CustomerCreditInsurances.First(), hostAddress, customerDetail.CustomerCreditInsurances.First().CustomerId, 11);
                // Id carries whatever Repository.Save returned; the message says Saved for Id 0
                // and Updated otherwise.
                return new ResponseModel { Id = ret, Message = "Customer Details " + (CustomerDetailModel.Id == 0 ? JALRINEXResources.Saved : JALRINEXResources.Updated), Status = 1 };
            }
        }

        /// <summary>
        /// This lookup and the getters down to GetCustomerInformation return the repository's
        /// results unchanged.
        /// </summary>
        public IEnumerable<BaseLookup> GetCustomerforLookup()
        {
            return this.Repository.GetCustomerforLookup();
        }


        public IEnumerable<BaseLookup> GetCustomerLookupforStatements()
        {
            return this.Repository.GetCustomerLookupforStatements();
        }

        public IEnumerable<BaseLookupInt> GetCustomerNumberforLookup()
        {
            return this.Repository.GetCustomerNumberforLookup();
        }
        public IEnumerable<BaseLookup> GetSurchargeCustomerforLookup()
        {
            return this.Repository.GetSurchargeCustomerforLookup();
        }

        public string GetCustomerNumberforCustomer(int customerid)
        {
            return this.Repository.GetCustomerNumberforCustomer(customerid);
        }
        public CustomerDetailModel GetCustomerById(string customerID)
        {
            return this.Repository.GetCustomerById(customerID);
        }

        public CustomerDetailModel GetCustomerByName(int customerName)
        {
            return this.Repository.GetCustomerByName(customerName);
        }

        public OrderCustomerInformationModel GetCustomerInformation(int CustomerId, int ClientId)
        {
            return this.Repository.GetCustomerInformation(CustomerId, ClientId);
        }

        public IEnumerable<CustomerDetailModel> SearchCustomer(CustomerDetailModel model)
        {
            // Each direction gets its own local AutoMapper configuration.
            var searchMapper = new MapperConfiguration(x => x.CreateMap<CustomerDetailModel, Models.CustomerDetail>()).CreateMapper();
            Models.CustomerDetail cust = searchMapper.Map<CustomerDetailModel, Models.CustomerDetail>(model, new Models.CustomerDetail());
            // ToList runs the search once before the results are mapped.
            var customers = this.Repository.SearchCustomer(cust).ToList();
            var resultMapper = new MapperConfiguration(x => x.CreateMap<Models.CustomerDetail, CustomerDetailModel>()).CreateMapper();
            List<CustomerDetailModel> customerDetailmodel = new List<CustomerDetailModel>();
            // Each entity is mapped into a fresh model, so an empty search returns an empty list
            // and never null.
            foreach (var customer in customers)
            {
                customerDetailmodel.Add(resultMapper.Map<Models.CustomerDetail, CustomerDetailModel>(customer, new CustomerDetailModel()));
            }
            return customerDetailmodel;
        }

        /// <summary>
        /// Returns an existing customer when its cleaned phone, name and address match, and
        /// otherwise creates one. A phone or name/address partial match creates a customer without
        /// a number (type 1); no match at all creates a numbered one (type 2).
        /// </summary>
        public ResponseModel SaveClientCustomer(CustomerDetailModel model)
        {
            // A blank Address2 becomes string.Empty here. Since every string contains "", a blank
            // incoming Address2 passes the Address2 test below against any stored value.
            var mapper = new MapperConfiguration(x =>
                x.CreateMap<CustomerDetailModel, CustomerCleanedAddress>()
                .ForMember(y => y.CustomerName, y => y.UseValue(AddressCleaner.CleanName(model.CustomerName)))
                .ForMember(y => y.Address1, y => y.UseValue(AddressCleaner.CleanAddress(model.Address1)))
                .ForMember(y => y.Address2, y => y.UseValue(!string.IsNullOrWhiteSpace(model.Address2) ? AddressCleaner.CleanAddress(model.Address2) : string.Empty))
                .ForMember(y => y.Phone, y => y.UseValue(AddressCleaner.CleanPhone(model.Phone)))).CreateMapper();

            var cleanedAddress = mapper.Map<CustomerDetailModel, CustomerCleanedAddress>(model, new CustomerCleanedAddress());
            ResponseModel responseModel = new ResponseModel();
            // The candidates are all stored cleaned addresses with the same cleaned phone.
            var customerDetail = CleanedAddressRepository.GetCustomerbyPhone(cleanedAddress.Phone);
            // A cleaned phone containing 5555555555 is treated as a placeholder, so it skips phone
            // matching and goes to the name and address check.
            if (customerDetail.Count() > 0 && !cleanedAddress.Phone.Contains("5555555555"))
            {
                // Containment, not equality: a stored name "ACME SUPPLY CO" matches an incoming
                // "ACME SUPPLY", but the reverse does not.
                var checkCompareAddress = customerDetail.AsQueryable().Where(x => x.CustomerName.Contains(cleanedAddress.CustomerName) && x.Address1.Contains(cleanedAddress.Address1)
                 && (x.Address2 ?? "").Contains(cleanedAddress.Address2));
                if (checkCompareAddress.Any())//Name and Address is same - Existing customer
                {
                    // The customer returned is the first phone candidate, read from
                    // customerDetail, not from checkCompareAddress.
                    var customer = this.Repository.GetById(customerDetail.FirstOrDefault().CustomerId.Value);
                    responseModel.Status = 1;
                    responseModel.Id = customer.Id;
                    // CustomerType 2 is also the value CreateCustomer reports for a type 1
                    // customer.
                    responseModel.ResponseObject = new ClientOrderDetailModel { CustomerNo = this.Repository.GetCustomerNumberforCustomer(customer.Id), CustomerName = customer.CustomerName, ClientId = model.ClientId, CustomerType = 2 };

                }
                else//Phone is same but address different - do fuzzy logic on address
                {
                    #region DBA Ref Customer Search

                    var cleanCust = customerDetail.FirstOrDefault();
                    var customer = Repository.GetById(cleanCust.CustomerId.Value);
                    // refId holds the ReferenceId only when the first phone candidate is a DBA
                    // customer; otherwise it is 0.
                    var refId = customer != null ? customer.IsDBA ? customer.ReferenceId.Value : 0 : 0;
                    if (refId != 0)
                    {
                        // The referenced customer's cleaned record goes through the same
                        // containment test as the phone candidates.
                        var cust2 = CleanedAddressRepository.Get(x => x.CustomerId == refId).FirstOrDefault();
                        if (cust2.CustomerName.Contains(cleanedAddress.CustomerName) && cust2.Address1.Contains(cleanedAddress.Address1) && (cust2.Address2 ?? "").Contains(cleanedAddress.Address2))
                        {
                            var refCustomer = Repository.GetById(cust2.CustomerId.Value);
                            responseModel.Status = 1;
                            responseModel.Id = refCustomer.Id;
                            responseModel.ResponseObject = new ClientOrderDetailModel
                            {
                                CustomerNo = refCustomer.CustomerNo,
                                CustomerName = refCustomer.CustomerName,
                                ClientId = model.ClientId,
                                CustomerType = 2
                            };
                        }
                    }
                    #endregion
                    else
                    {
                     // StatusDesc records why the new customer was created instead of being
                     // matched.
                     model.StatusDesc = "Phone Matched";
                    return CreateCustomer(model, 1);
                    }
                }
            }
            else if (CleanedAddressRepository.GetCustomer(cleanedAddress).Count() > 0)//name and address - fuzzy logic
            {
                model.StatusDesc = "Name, Address and Zip partially matched";
                return CreateCustomer(model, 1);
            }
            else
            {
                return CreateCustomer(model, 2);
            }
            // Reached only after an exact match, a DBA reference match, or the unmatched DBA case
            // described above.
            return responseModel;
        }

        /// <summary>
        /// Builds a customer with its contact, billing info, client relationship, credit insurance
        /// and cleaned address, then saves everything in one call. Type 1 leaves CustomerNo null
        /// and reports CustomerType 2; any other type assigns the next number and reports
        /// CustomerType 1.
        /// </summary>
        private ResponseModel CreateCustomer(CustomerDetailModel model, int type)
        {
            // CreatedOn is overwritten with the current time, whatever the model carried.
            var customerMapper = new MapperConfiguration(x => x.CreateMap<CustomerDetailModel, Models.CustomerDetail>()
            .ForMember(y => y.CreatedOn, y => y.UseValue(DateTimeOffset.Now))).CreateMapper();
            var customerModel = customerMapper.Map<CustomerDetailModel, Models.CustomerDetail>(model, new Models.CustomerDetail());
            var customerContact = new CustomerContact { ContactName = model.ContactName, Email = model.Email, CreatedOn = DateTimeOffset.Now, CreatedBy = model.CreatedBy, IsActive = true };
            // The single billing row copies the customer's own address and is flagged as the
            // master address.
            var customerBillingInfolist = new List<CustomerBillingInfo>() {
            new CustomerBillingInfo {IsMasterCustAddress=true,Address1=customerModel.Address1,Address2=customerModel.Address2,SuiteNo=customerModel.SuiteNo,Country=customerModel.Country,City=customerModel.City,State=customerModel.State,Zip=customerModel.Zip,
                    PostalCode=customerModel.PostalCode,Province=customerModel.Province,
                    CreatedBy=customerModel.CreatedBy,CreatedOn=DateTimeOffset.Now}
            };
            // A new relationship starts with credit rank NR and a refactor limit of 0.
            var customerClientCreditInsurancelist = new List<CustomerClientCreditInsurance>()
            {
            new CustomerClientCreditInsurance{RefactorClientLimit=0,CreditCodeId=System.Convert.ToInt32(CustomerCreditRank.NR)}
            };
            var customerSetup = new List<CustomerSetup>() { new CustomerSetup { TermsId = 0, CreatedBy = model.CreatedBy, CreatedOn = DateTimeOffset.Now } };
            int modelType = 0;
            if (type == 1)
            {
                customerModel.CustomerClientRelationships.Add(new CustomerClientRelationship { ClientId = model.ClientId, CreatedBy = model.CreatedBy, CreatedOn = DateTimeOffset.Now, CustomerBillingInfoes = customerBillingInfolist, CustomerClientCreditInsurances = customerClientCreditInsurancelist, CustomerSetups = customerSetup, IsActive = true });
                // CustomerNo is cleared even if the model carried one, and this relationship gets
                // no CustClientCode or LoanNo.
                customerModel.CustomerNo = null;
                customerModel.CustomerCreditInsurances.Add(new CustomerCreditInsurance { LineType = CreditCodeRepository.GetCreditCodeId("SUB"), Refactored = true, RefactoredCustomerNo = "9999999", RefactorCustomerType = Convert.ToInt32(RefactorCustomerType.Customer), CreatedOn = DateTimeOffset.Now, CreatedBy = model.CreatedBy });
                modelType = 2;

            }
            else
            {
                // For example, if GetCustomerNo returns "0001234", the new number is "0001235". If
                // no numbered customer exists, it returns "" and int.Parse throws.
                customerModel.CustomerNo = string.Format("{0:0000000}", int.Parse(GetCustomerNo()) + 1);
                var clientDetail = ClientSetupRepository.GetClientDetailforId(model.ClientId);
                var data_test = ClientSetupRepository.GetClientNoforId(model.ClientId);
                var clientNum = data_test.Substring(4, 4);
                customerModel.CustomerClientRelationships.Add(new CustomerClientRelationship
                {
                    ClientId = model.ClientId,
                    CustClientCode = clientDetail["ClientNo"].Substring(4, 4) + "-" + customerModel.CustomerNo,
                    LoanNo = Convert.ToInt32(clientDetail["LoanNo"]),
                    CreatedBy = model.CreatedBy,
                    CreatedOn = DateTimeOffset.Now,
                    CustomerBillingInfoes = customerBillingInfolist,
                    CustomerClientCreditInsurances = customerClientCreditInsurancelist,
                    CustomerSetups = customerSetup,
                    IsActive = true
                });
                // This credit insurance row is the same as the one added in the type 1 branch.
                customerModel.CustomerCreditInsurances.Add(new CustomerCreditInsurance { LineType = CreditCodeRepository.GetCreditCodeId("SUB"), Refactored = true, RefactoredCustomerNo = "9999999", RefactorCustomerType = Convert.ToInt32(RefactorCustomerType.Customer), CreatedOn = DateTimeOffset.Now, CreatedBy = model.CreatedBy });
                modelType = 1;
            }

            // The cleaned record is built after CustomerNo is settled, and a null Address2 stays
            // null here, unlike the string.Empty used in SaveClientCustomer.
            var addressMapper = new MapperConfiguration(x =>
                x.CreateMap<Models.CustomerDetail, CustomerCleanedAddress>()
                .ForMember(y => y.CustomerName, y => y.UseValue(AddressCleaner.CleanName(customerModel.CustomerName)))
                .ForMember(y => y.Address1, y => y.UseValue(AddressCleaner.CleanAddress(customerModel.Address1)))
                .ForMember(y => y.Address2, y => y.UseValue(customerModel.Address2 != null ? AddressCleaner.CleanAddress(customerModel.Address2) : null))
                .ForMember(y => y.Phone, y => y.UseValue(AddressCleaner.CleanPhone(customerModel.Phone)))).CreateMapper();
            var cleanedAddress = addressMapper.Map<Models.CustomerDetail, CustomerCleanedAddress>(customerModel, new CustomerCleanedAddress());
            customerModel.CustomerCleanedAddresses.Add(cleanedAddress);
            // The contact is passed separately, and the returned id becomes the response Id.
            var customerId = this.Repository.Save(customerModel, customerContact);

            return new ResponseModel
            {
                Message = "Customer " + JALRINEXResources.Saved,
                Status = 1,
                Id = customerId,
                ResponseObject = new ClientOrderDetailModel { CustomerNo = customerModel.CustomerNo, CustomerName = customerModel.CustomerName, ClientId = model.ClientId, CustomerType = modelType }
            };


        }

        public IEnumerable<BaseLookupInt> GetCustomerType()
        {
            // Returns one entry per RefactorCustomerType value, with its description as the text
            // and its integer as the value.
            return Enum.GetValues(typeof(RefactorCustomerType)).Cast<RefactorCustomerType>().Select(x => new BaseLookupInt { text = x.GetDescription(), value = Convert.ToInt32(x) });
        }

        public IEnumerable<CustomerLookup> GetCustomerLookup()
        {
            return this.Repository.GetCustomerLookup().ToList();
        }

        public string GetCustomerAddress(int id)
        {
            var data = this.Repository.GetById(id);
            // Parts are joined with single spaces and null parts become empty, so a null Address2
            // leaves a double space, as in "1 Main St  Springfield IL 12345". PostalCode is used
            // here, not Zip.
            return data.Address1 + " " + data.Address2 + " " + data.City + " " + data.State + " " + data.PostalCode;
        }
        public CustomerInfoModel GetCustomerInfo(int clientId, int customerId)
        {
            return this.Repository.GetCustomerInfo(clientId, customerId);
        }

        private string GetCustomerNo()
        {
            // Sorting is by string, which gives numeric order only for zero-padded numbers of
            // equal length, such as "0000999" before "0001000". Only active, non-DBA customers
            // with a number count, and "" is returned when none exists.
            return Repository.Get(x => x.CustomerNo != null && x.CustomerNo != string.Empty && x.IsActive == true && x.IsDBA == false).OrderBy(x => x.CustomerNo).LastOrDefault()?.CustomerNo ?? string.Empty;
        }

        /// <summary>
        /// This method and the lookups below return the repository's results; three of them call
        /// ToList so the query runs before returning.
        /// </summary>
        public int GetCustomerbyCustomerNo(string customerNo, int clientId)
        {
            return this.Repository.GetCustomerByCustomerNo(customerNo, clientId);
        }

        public IEnumerable<BaseLookup> GetCustomerforLookup(int clientId)
        {
            return Repository.GetCustomerforLookup(clientId);
        }

        public IEnumerable<CustomerLookup> GetCustomerLookup(string name)
        {
            return this.Repository.GetCustomerLookup(name).ToList();
        }

        public IEnumerable<CustomerLookup> GetCustomerNoLookup(string number)
        {
            return this.Repository.GetCustomerNoLookup(number).ToList();
        }

        public IEnumerable<CustomerLookup> GetMasterCustomerLookup(string name)
        {
            return this.Repository.GetMasterCustomerLookup(name);
        }
    }
}

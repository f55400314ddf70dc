/*
 * Saves and lists a master customer's names and addresses through one repository, which the
 * constructor wires to the credit insurance, refactored-number history, credit info and customer
 * detail repositories. A save stamps the creation time and picks which phone to store. It then
 * hands the customer, with its new and old refactored customer numbers, to the repository in one
 * call and turns the result into a response message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Repository;
using JALRINEX.Models;

namespace JALRINEX.Business
{
    public class MasterCustomerNamesAdderess : IMasterCustomerNamesAdderess
    {
        private IMasterCustomerNamesAdderessRepository Repository;
        public IMasterCustomerCreditInfoRepository MasterCustomerCreditInfoRepository { get; set; }
        public MasterCustomerNamesAdderess(IMasterCustomerNamesAdderessRepository repo, ICustomerCreditInsuranceRepository customercredit,
                                             IRefactoredCustomerNoHistoryRepository refacCustomerNoHistoryRepository,
                                             IMasterCustomerCreditInfoRepository masterCustomerCreditInfoRepository,
                                            ICustomerDetailRepository customerDetailRepository)
        {
            // The extra repositories are set on the main repository here, so they are in place
            // before any method of this class calls it.
            Repository = repo;
            Repository.CustomerCreditRepository = customercredit;
            Repository.RefacCustomerNoHistoryRepository = refacCustomerNoHistoryRepository;
            Repository.MasterCustomerCreditInfoRepository = masterCustomerCreditInfoRepository;
            Repository.CustomerDetailRepository = customerDetailRepository;
        }

        public ResponseModel CustomerNameAddressAddUpdate(MasterCustomerNameAddressModel cust)
        {
            // CreatedOn is set to the current time on every save, updates included.
            cust.CreatedOn = DateTimeOffset.Now;
            int result = 0;
            // Type 0 stores FormattedPhone in Phone; any other type keeps Phone as given.
            cust.Phone = cust.CustomerType == 0 ? cust.FormattedPhone : cust.Phone;
            ResponseModel res = null;
            string refCusNo = cust.RefactoredCustomerNo;
            string oldRefCusNo = cust.OldRefactoredCustomerNo;
            // A result of -1 marks failure; the model's Id then decides between the insert and the
            // update wording.
            result = Repository.SaveCustomerAndRefactorCustomerNo(cust, refCusNo, oldRefCusNo);
            // Every response has Id 0. A negative Id with a result other than -1 matches no
            // branch, so res stays null.
            if (cust.Id == 0 && result != -1)
            {
                res = new ResponseModel
                {
                    Id = 0,
                    Message = "Customer Details " + JALRINEXResources.Saved,
                    Status = 1
                };
            }
            else if (cust.Id > 0 && result != -1)
            {
                res = new ResponseModel
                {
                    Id = 0,
                    Message = "Customer Details " + JALRINEXResources.Updated,
                    Status = 1
                };
            }
            else if (cust.Id == 0 && result == -1)
            {
                res = new ResponseModel
                {
                    Id = 0,
                    Message = "Error on inserting Customer Details ",
                    Status = 0
                };
            }
            else if (cust.Id != 0 && result == -1)
            {
                res = new ResponseModel
                {
                    Id = 0,
                    Message = "Error on updating Customer Details ",
                    Status = 0
                };
            }

            return res;
        }

        public IEnumerable<MasterCustomerNameAddressModel> GetCustomerNameAddressList(int CustomerId)
        {
            return Repository.GetCustomerNameAddressList(CustomerId).ToList();
        }
    }
}

/*
 * Updates customer-client credit status, one record or in bulk, and reads customer balances and
 * invoice details. Both update methods turn the repository's integer result into a response. The
 * bulk method then sends credit limit approval emails when every item has line type 228. It sends
 * them to the stored contacts or to a single test address, depending on the
 * SendCreditLimitMailToClient app setting. The balance reads pass straight through to the
 * repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRINEX.Models;
using JALRINEX.Repository;
using System.Configuration;

namespace JALRINEX.Business
{
    public class MasterCustomerBalances : IMasterCustomerBalances
    {
        IMasterCustomerBalancesRepository Repository { get; set; }
        IClientContactRepository ClientContactRepository { get; set; }

        public MasterCustomerBalances(IMasterCustomerBalancesRepository repo,IClientContactRepository clientContactRepo)
        {
            this.Repository = repo;
            this.ClientContactRepository = clientContactRepo;
        }


        public ResponseModel CustomerClientCreditStatusUpdate(CustomeClientCreditCodeUpdateModel cr)
        {
            int res = 0;
            ResponseModel response = null;
            res = this.Repository.CustomerClientCreditStatusUpdate(cr);
            // A result above 0 is success and -1 is an error. Any other value, such as 0 or -2,
            // matches neither branch, so the method returns null.
            if (res > 0)
            {
                response = new ResponseModel()
                {
                    Id = 0,
                    Message = "Customer Client Credit Info " + JALRINEXResources.Updated,
                    Status = 1
                };
            }
            else if (res == -1)
            {
                response = new ResponseModel()
                {
                    Id = 0,
                    Message = "Error Updating Customer Client Credit Info ",
                    Status = 0
                };
            }
            return response;
        }

        public ResponseModel BulkCustomerClientCreditStatusUpdate(IEnumerable<CustomeClientCreditCodeUpdateModel> cr)
        {
            int res = 0;
            ResponseModel response = null;
            // Result codes are handled as in the single update: above 0 is success, -1 is an
            // error, and anything else leaves response null.
            res = this.Repository.BulkCustomerClientCreditStatusUpdate(cr);
            if (res > 0)
            {
                response = new ResponseModel()
                {
                    Id = 0,
                    Message = "Customer Client Credit Info " + JALRINEXResources.Updated,
                    Status = 1
                };
            }
            else if (res == -1)
            {
                response = new ResponseModel()
                {
                    Id = 0,
                    Message = "Error Updating Customer Client Credit Info ",
                    Status = 0
                };
            }

            // Emails are considered only after an update that was not reported as failed.
            if(response.Status!=0)
            {
                // flag is false only when no item has a line type other than 228; an empty
                // collection also gives false.
                bool flag = cr.Any(x => x.LineTypeId != 228 );
                if (flag == false)
                {
                    var cme = this.ClientContactRepository.GetCreditEmailDetails(cr);
                    // The setting must be exactly the lowercase string "true"; any other value, or
                    // a missing key, takes the test-address branch.
                    if (ConfigurationManager.AppSettings["SendCreditLimitMailToClient"] == "true")
                    {
                        // Count() enumerates the email details; nothing is sent when there are
                        // none.
                        if (cme != null && cme.Count() > 0)
                        {
                            var e = new Business.Common.EmailServices();
                            e.SendCreditLimitApprovalEmail(cme);
                        }
                    }
                    else
                    {
                        // In the test branch, each detail's recipient is replaced with the
                        // CreditLimitTestEmail address before sending; if that setting is missing,
                        // nothing is sent.
                        var email = ConfigurationManager.AppSettings["CreditLimitTestEmail"];
                        if (email != null && cme != null && cme.Count() > 0)
                        {
                            cme.ToList().ForEach(x => { x.Email = email; });
                            var e = new Business.Common.EmailServices();
                            e.SendCreditLimitApprovalEmail(cme);
                        }
                    }
                }


            }

            return response;
        }


        public List<MasterCustomerBalancesModel> GetCustomerBalancesList(int CustomerId)
        {
            return this.Repository.GetCustomerBalancesList(CustomerId);
        }

        public List<BalanceScreenInvoiceViewModel> GetBalanceInvoiceDetail(int ClientId,int CustomerId)
        {
            return this.Repository.GetBalanceInvoiceDetail(ClientId,CustomerId);
        }






    }
}

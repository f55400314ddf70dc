/*
 * Input for entering a client charge back: customer, invoice, notes and reason code fields with
 * attribute checks. A Validate method also requires at least one invoice in ChargeBackInvoiceList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace JALRINEX.Models
{
    public class ClientChargeBackModel : IValidatableObject
    {
        public ClientChargeBackModel()
        {

        }
        public int Id { get; set; }
        public int ClientId { get; set; }
        public int MaintenanceId { get; set; }
        public int ChargeBackTypeId { get; set; }

        /// <summary>
        /// A Range from 1 rejects 0, the default when no customer is chosen.
        /// </summary>
        [DisplayName("Customer Name(CM-10)")]
        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select Customer")]
        public int CustomerId { get; set; }

        [Required(ErrorMessage = "Please Enter Customer No")]
        [DisplayName("Customer No(CM-11)")]
        public string CustomerNo { get; set; }

        [DisplayName("Invoice No (CM-15)")]
        public string InvoiceNo { get; set; }

        [DisplayName("Notes(CM-22)")]
        public string Notes { get; set; }

        [Range(1, Int32.MaxValue, ErrorMessage = "Please Select ChargeBackCode")]
        [DisplayName("ChargeBack Reason Code (CM-20)")]
        public int ChargeBackCodeId { get; set; }
        public IEnumerable<ClientCashInvoiceModel> ChargeBackInvoiceList { get; set; }
        /// <summary>
        /// Runs as the model's IValidatableObject check. The one error it can add is tied to
        /// ChargeBackInvoiceList, so it shows beside that field.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            List<ValidationResult> errorlist = new List<ValidationResult>();
            string[] chargeBackInvProp = { "ChargeBackInvoiceList" };
            #region Charge Back Invoice Validation
            // Both null and an empty sequence fail: zero selected invoices gives the error, while
            // one passes. Count() enumerates the whole sequence to get its size.
            if (ChargeBackInvoiceList == null || ChargeBackInvoiceList.Count() == 0)
            {
                errorlist.Add(new ValidationResult("Please select atleast one Invoice", chargeBackInvProp));
            }
            #endregion

            return errorlist;
        }
    }
}

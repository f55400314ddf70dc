/*
 * Row for the new-customer queue grid, with no logic of its own. It holds queue columns: date,
 * client, customer, status, cancel date, order amount and decision status. A Result group carries
 * the returned customer details shown under NCQ labels. A Request group holds the submitted
 * details, which have no display names. It inherits the active flag and creator id from BaseModel.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.ComponentModel;
using System.Web;

namespace JALRINEX.Models
{
    public class CustomerQueueModel:BaseModel
    {
        public int Id { get; set; }
        /// <summary>
        /// Three separate customer and client ids are kept side by side; nothing here relates or
        /// checks them.
        /// </summary>
        public int OrdClientId { get; set; }
        public int OrdCustomerId { get; set; }
        public int CustomerId { get; set; }

        /// <summary>
        /// Nullable dates and amount, so a row can leave the date, cancel date or order amount
        /// empty.
        /// </summary>
        [DisplayName("Date(NCQ-1)")]
        public DateTimeOffset? Date { get; set; }

        [DisplayName("Client Name(NCQ-2)")]
        public string ClientName { get; set; }
        
        [DisplayName("Customer Name(NCQ-3)")]
        public string CustomerName { get; set; }

        [DisplayName("Customer Status(NCQ-4)")]
        public string CustomerStatus { get; set; }

        [DisplayName("Cancel Date(NCQ-5)")]
        public DateTimeOffset? CancelDate { get; set; }

        [DisplayName("Order Amount(NCQ-6)")]
        public decimal? OrderAmount { get; set; }

        [DisplayName("Decision Status(NCQ-7)")]
        public string DecisionStatus { get; set; }

        #region Result
        /// <summary>
        /// These fields carry the looked-up customer, kept separate from the Request group below,
        /// so both can appear together.
        /// </summary>
        [DisplayName("Customer Name (NCQ-8)")]
        public string CustomerNameResult { get; set; }

        [DisplayName("Customer Number (NCQ-9)")]
        public string CustomerNo { get; set; }

        [DisplayName("Address1 (NCQ-10)")]
        public string Address1 { get; set; }

        [DisplayName("Address2 (NCQ-11)")]
        public string Address2 { get; set; }

        [DisplayName("City (NCQ-12)")]
        public string City { get; set; }

        [DisplayName("State (NCQ-13)")]
        public string State { get; set; }

        [DisplayName("Country (NCQ-14)")]
        public string Country { get; set; }

        [DisplayName("Zip (NCQ-15)")]
        public string Zip { get; set; }

        [DisplayName("Phone (NCQ-16)")]
        public string Phone { get; set; }
        #endregion

        #region Request
        public string CustomerNameRequest { get; set; }
        public string Address1Request { get; set; }
        public string Address2Request { get; set; }
        public string CityRequest { get; set; }
        public string StateRequest { get; set; }
        public string ZipRequest { get; set; }
        public string PhoneNoRequest { get; set; }
        /// <summary>
        /// Unlike the other request fields, this is an int, so it defaults to 0 when no value is
        /// bound.
        /// </summary>
        public int SuiteNoRequest { get; set; }
        public string CountryRequest { get; set; }
        public string ProvinceRequest { get; set; }
        public string CountryPostalCodeRequest { get; set; }
        #endregion

        [DisplayName("Select")]
        public bool IsSelect { get; set; }


        /// <summary>
        /// Same pair of fields as on CustomerDetailModel.
        /// </summary>
        public bool IsDBA { get; set; }
        public int? ReferenceId { get; set; }
    }
}

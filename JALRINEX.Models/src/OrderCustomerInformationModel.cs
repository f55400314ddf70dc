/*
 * A flat view of a customer's information for an order: identifiers, credit line, open A/R,
 * surcharge flags and an address. TotalOpenAR, IsSurcharge and IsSurchargeAgreement are strings
 * here, whereas CustomerInfoModel keeps the same fields as decimal and bool values.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class OrderCustomerInformationModel
    {
        /// <summary>
        /// The empty constructor leaves every property unset. CustomerId is nullable, so a missing
        /// customer stays null instead of 0.
        /// </summary>
        public OrderCustomerInformationModel()
        { }
        public Nullable<int> CustomerId { get; set; }

        #region flat filter output
        [DisplayName("Client No (OS-10)")]
        public string ClientNo { get; set; }
        //start block pertaining to Master Cutomer Id
        [DisplayName("CustomerName (CR-3)")]
        public string CustomerName { get; set; }

        [DisplayName("Customer No.(CR-5)")]
        public string CustomerNo { get; set; }

        [DisplayName("Refactor Customer No.(CR-17)")]
        public string RefactorCustomerNo { get; set; }

        [DisplayName("CreditLine(CR-19)")]
        public decimal? RefactorClientLimit { get; set; }
        //end block pertaining to Master Cutomer Id

        [DisplayName("Total Open A/R (CR-44)")]
        public string TotalOpenAR { get; set; }

        [DisplayName("Surcharge Account(CR-23)")]
        public string IsSurcharge { get; set; }

        [DisplayName("Surcharge Agreement (CR-24)")]
        public string IsSurchargeAgreement { get; set; }

        /// <summary>
        /// The address is split into parts, with separate State and Province fields and separate
        /// Zip and PostalCode fields; none of them is validated.
        /// </summary>
        [DisplayName("Address1(CR-7)")]
        public string Address1 { get; set; }

        [DisplayName("Address2(CR-8)")]
        public string Address2 { get; set; }

        [DisplayName("SuiteNo (CR-9)")]
        public string SuiteNo { get; set; }

        [DisplayName("Country (CR-10)")]
        public string Country { get; set; }
        [DisplayName("City (CR-11)")]
        public string City { get; set; }

        [DisplayName("State (CR-12)")]
        public string State { get; set; }

        [DisplayName("Province (cR-13)")]
        public string Province { get; set; }

        [DisplayName("Zip (CR-14)")]
        public string Zip { get; set; }

        [DisplayName("Country Postal Code (CR-15)")]
        public string PostalCode { get; set; }
        #endregion


    }
}

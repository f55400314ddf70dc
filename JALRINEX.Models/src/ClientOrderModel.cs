/*
 * Combines a search row for client orders with the nested models that a client-order screen edits.
 * The flat string fields carry values such as dates, terms and amount as text. ClientOrder holds
 * the typed, validated detail. The constructor fills CustomerInfo, CustomerDetail, ClientOrder and
 * ClientOrderCustomerFilter, so views and binders can read their members without first checking
 * for null.
 */
using JALRINEX.Models.GridServerProcess;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class ClientOrderModel : SearchDetail
    {
        public int Id { get; set; }
        [DisplayName("Select")]
        public bool IsSelect { get; set; }


        public ClientOrderModel()
        {
            this.CustomerInfo = new CustomerInfoModel();
            this.CustomerDetail = new CustomerDetailModel();
            this.ClientOrder = new ClientOrderDetailModel();
            this.ClientOrderCustomerFilter = new ClientOrderCustomerFilteredModel();
        }

        [DisplayName("Customer Name (CO-1)")]
        public string CustomerName { get; set; }

        [DisplayName("Customer No. (CO-2) ")]
        public string CustomerNumber { get; set; }


        [DisplayName("Phone (CO-11)")]
        public string Phone { get; set; }

        [DisplayName("PO Number (CO-5) ")]
        public string PONumber { get; set; }

        [DisplayName("Client Log Number (CO-6) ")]
        public string ClientLogNumber { get; set; }

        /// <summary>
        /// Held as text here; the typed and validated ship and cancel dates live on ClientOrder,
        /// which applies the date rules.
        /// </summary>
        [DisplayName("Ship Date (CO-7) ")]
        public string ShipDate { get; set; }

        [DisplayName("Cancel Date (CO-8) ")]
        public string CancelDate { get; set; }

        [DisplayName("Terms (CO-9) ")]
        public string Terms { get; set; }

        [DisplayName("Order Amount (CO-10) ")]
        public string OrderAmount { get; set; }

        [DisplayName("JALRINEX Decision no. (CO-11) ")]
        public string JALRINEXDecisionNumber { get; set; }

        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Zip { get; set; }
        public string ClientNo { get; set; }

        public CustomerInfoModel CustomerInfo { get; set; }
        public CustomerDetailModel CustomerDetail { get; set; }

        public ClientOrderDetailModel ClientOrder { get; set; }

        public ClientOrderCustomerFilteredModel ClientOrderCustomerFilter { get; set; }

        /// <summary>
        /// CleanedPhone is a separate value stored alongside Phone; nothing in this class derives
        /// one from the other.
        /// </summary>
        public string CleanedPhone { get; set; }
    }
}

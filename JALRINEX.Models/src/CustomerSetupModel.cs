/*
 * Page model pairing a customer detail form with menu access data; the constructor creates both,
 * so they start non-null.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace JALRINEX.Models
{
    public class CustomerSetupModel
    {
        public CustomerSetupModel() {
            CustomerDetail = new CustomerDetailModel();
            MenuAccessLite = new MenuAccessLiteModel();
        }
        public CustomerDetailModel CustomerDetail { get; set; }
        public MenuAccessLiteModel MenuAccessLite { get; set; }
    }
}

/*
 * Carries the filters and grid request for a master customer search. The filters are name, phone,
 * combined city-state-zip, DBA flag, customer and refactor numbers and street. The grid request is
 * Draw, Start, Length, Columns, Order and Search items typed from the GridServerProcess namespace.
 */
using JALRINEX.Models.GridServerProcess;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class MasterCustomerSearchModel
    {
        [DisplayName("Customer Name")]
        public string CustomerId { get; set; }
        [DisplayName("Phone")]
        public string Phone { get; set; }

        /// <summary>
        /// CSZ holds city, state and zip together in one string.
        /// </summary>
        [DisplayName("City, State, Zip")]
        public string CSZ { get; set; }
        public bool IsDba { get; set; }

        [DisplayName("Customer No.(NCL-2)")]
        public string CustomerNumber { get; set; }

        [DisplayName("Refactor No.(NCL-16)")]
        public string RefactorNumber { get; set; }
        public string reportType { get; set; }

        [DisplayName("Street Address")]
    
        public string Street { get; set; }
        public int Draw { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }
        public ColumnRequestItem[] Columns { get; set; }
        public OrderRequestItem[] Order { get; set; }
        public SearchRequestItem Search { get; set; }
        /// <summary>
        /// There is no constructor, so MenuAccessLite starts null here, unlike in
        /// CustomerClientSearchModel.
        /// </summary>
        public MenuAccessLiteModel MenuAccessLite { get; set; }
        public bool IsLengthOnly { get; set; }
    }
}

/*
 * Carries the filters and grid request for a customer-client search. GridParameters holds plain
 * paging and sorting values. CustomerClientSearchModel extends SearchDetail with customer, client,
 * refactor and credit insurance filters, plus Draw, Start, Length, Columns, Order and Search items
 * typed from the GridServerProcess namespace. Its constructor presets the two integer filters and
 * the menu access object.
 */
using JALRINEX.Models.GridServerProcess;
using System.ComponentModel;

namespace JALRINEX.Models
{

    public class GridParameters
    {
        public int PageNo { get; set; }
        public int PageSize { get; set; }
        public string SearchData { get; set; }
        public string SortColumnName { get; set; }
        public string SortType { get; set; }
    }
    public class CustomerClientSearchModel : SearchDetail
    {
        public CustomerClientSearchModel()
        {
            // Refractored and CreditInsured start at -1 instead of the int default 0, so an
            // untouched filter can be told apart from one set to 0.
            Refractored = -1;
            CreditInsured = -1;
            // Creating MenuAccessLite here keeps it non-null after construction.
            MenuAccessLite = new MenuAccessLiteModel();
        }
        /// <summary>
        /// CustomerId is a string labelled Customer Name, while ClientId is an int labelled Client
        /// Name.
        /// </summary>
        [DisplayName("Customer Name")]
        public string CustomerId { get; set; }
        [DisplayName("Client Name")]
        public int ClientId { get; set; }
        [DisplayName("Customer No")]
        public string CustomerNo { get; set; }
        [DisplayName("Refactored ")]
        public int Refractored { get; set; }
        [DisplayName("Credit Insured ")]
        public int CreditInsured { get; set; }
        [DisplayName("Refactor No")]
        public string RefactorNumber { get; set; }
        public string reportType { get; set; }
        public bool getLookUps { get; set; }

        public MenuAccessLiteModel MenuAccessLite { get; set; }
        public int Draw { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }
        public ColumnRequestItem[] Columns { get; set; }
        public OrderRequestItem[] Order { get; set; }
        public SearchRequestItem Search { get; set; }
}
}

/*
 * Request model for a customer grid filtered by Phone and CSCP. It carries the paging fields Draw,
 * Start and Length plus column, order and search items.
 */
using JALRINEX.Models.GridServerProcess;


namespace JALRINEX.Models
{
    public class ClientOrderCustomerFilteredModel : BaseModel
    {
        public string Phone { get; set; }
        public string CSCP { get; set; }
        public int Draw { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }
        public ColumnRequestItem[] Columns { get; set; }

        public OrderRequestItem[] Order { get; set; }
        public SearchRequestItem Search { get; set; }
    }
}

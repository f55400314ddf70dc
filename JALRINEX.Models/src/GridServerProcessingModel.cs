/*
 * Carries a grid request: a draw counter, start and length values, and the column, order and
 * search request items, with no defaults and no checks.
 */
using JALRINEX.Models.GridServerProcess;

namespace JALRINEX.Models
{
    public class GridServerProcessingModel 
    {
        public int Draw { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }
        public  ColumnRequestItem[] Columns { get;  set; }
        public OrderRequestItem[] Order { get; set; }
        public SearchRequestItem Search { get; set; }
    }

    
}

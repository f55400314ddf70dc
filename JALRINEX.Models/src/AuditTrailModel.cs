/*
 * Holds audit trail search filters plus grid paging and sorting input. The id filters are plain
 * ints, so a filter nobody chose arrives as 0, while the start and end dates are nullable and may
 * be left empty.
 */
using JALRINEX.Models.GridServerProcess;
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class AuditTrailModel : SearchDetail
    {
        [DisplayName("Screen")]
        public int ScreenId { get; set; }

        [DisplayName("Client")]
        public int ClientId { get; set; }

        [DisplayName("Module")]
        public int AuditHeaderId { get; set; }

        [DisplayName("Property")]
        public int AuditDetailId { get; set; }

        [DisplayName("User")]
        public int UserId { get; set; }

        [DisplayName("Start Date")]
        public DateTimeOffset? StartDate { get; set; }

        [DisplayName("End Date")]
        public DateTimeOffset? EndDate { get; set; }

        /// <summary>
        /// Draw, Start, Length, Columns, Order and Search use the names of the DataTables
        /// server-side request fields.
        /// </summary>
        public int Draw { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }
        public ColumnRequestItem[] Columns { get; set; }
        public OrderRequestItem[] Order { get; set; }
        public SearchRequestItem Search { get; set; }
        public string SortBy { get; set; }
        public int Index { get; set; }
        public int RecordCount { get; set; }
        public string ReportType { get; set; }
    }
}

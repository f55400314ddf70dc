/*
 * Holds the C01 report date, a report type, and grid request fields with the same shape as
 * GridServerProcessingModel.
 */
using System;
using JALRINEX.Models.GridServerProcess;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ERS_C01ReportModel 
    {
        /// <summary>
        /// StartDate defaults to the current local time with its offset, so the Required check
        /// passes until someone clears the date.
        /// </summary>
        public ERS_C01ReportModel()
        {
            StartDate = DateTimeOffset.Now;
            
        }
        [Required]
        [DisplayName("Date")]
        public DateTimeOffset? StartDate { get; set; }
        public string reportType { get; set; }

        public int Draw { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }
        public ColumnRequestItem[] Columns { get; set; }
        public OrderRequestItem[] Order { get; set; }
        public SearchRequestItem Search { get; set; }
    }
}

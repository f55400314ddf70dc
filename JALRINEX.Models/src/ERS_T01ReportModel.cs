/*
 * Holds the T01 report criteria: a required date, a report type and a daily client report flag.
 */
using System;
using JALRINEX.Models.GridServerProcess;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class ERS_T01ReportModel 
    {
        public ERS_T01ReportModel()
        {
            StartDate = DateTimeOffset.Now;
            // Sets the flag to false, which is also the default value of a bool.
            IsDailyClientReport = false;
        }
        [Required]
        [DisplayName("Date")]
        public DateTimeOffset? StartDate { get; set; }
        public string reportType { get; set; }
        public bool IsDailyClientReport { get; set; }

    }
}

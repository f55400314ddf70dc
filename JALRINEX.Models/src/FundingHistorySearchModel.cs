/*
 * Adds funding history filters to grid paging. The client and type are ints that read 0 when
 * unset, while the dates stay null.
 */
using System;
using System.ComponentModel;

namespace JALRINEX.Models
{
    public class FundingHistorySearchModel : GridServerProcessingModel
    {
        [DisplayName("Client")]
        public int ClientId { get; set; }
        [DisplayName("Start Date")]
        public DateTimeOffset? StartDate { get; set; }
        [DisplayName("End Date")]
        public DateTimeOffset? EndDate { get; set; }
        [DisplayName("Type")]
        public int FeeType { get; set; }
    }
}

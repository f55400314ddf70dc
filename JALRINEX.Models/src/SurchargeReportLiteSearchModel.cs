/*
 * Search criteria for the lite surcharge report. The ids are non-nullable ints that read 0 when
 * unset, while the date may be absent.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace JALRINEX.Models
{
    public class SurchargeReportLiteSearchModel    {

        [DisplayName("Client Name")]
        public int ClientId { get; set; }
        [DisplayName("Customer Name")]
        public int CustomerId { get; set; }
        [DisplayName("Statement Date")]
        public DateTimeOffset? Date { get; set; }
       
    }
}

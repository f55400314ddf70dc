/*
 * Plain model for one logged request and its response, linked by a correlation id; its timestamps
 * are nullable DateTime values, which carry no offset.
 */
using System;

namespace JALRINEX.Models
{
    public class RequestResponseLogModel
    {
        public int Id { get; set; }
        public string CorrelationId { get; set; }
        public string Request { get; set; }
        public string RequestInfo { get; set; }
        public int ResponseCode { get; set; }
        public string Response { get; set; }
        public DateTime? RequestTimeStamp { get; set; }
        public DateTime? ResponseStamp { get; set; }
    }
}

/*
 * Record that pairs a customer and company with a client and an email address. It also holds an
 * optional line type id and name and a last-modified time.
 */
using JALRINEX.Models;
using System;
using System.Collections.Concurrent;
namespace JALRINEX.Models
{
    public class CreditEmailModel
    {
        public int Id { get; set; }
        public string CustomerName { get; set; }
        public string CompanyName { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public string Email { get; set; }
        public int? LineType { get; set; }
        public string LineTypeName { get; set; }
        public DateTimeOffset? ModifiedOn { get; set; }
    }
}

/*
 * Carries a light client record: identifier, name, an optional completion timestamp with offset,
 * phone and email.
 */
using System;

namespace JALRINEX.Models
{
    public class ClientDetailLiteModel
    {

        public int Id { get; set; }
        public string ClientName { get; set; }
        public Nullable<DateTimeOffset> CompletedDate { get; set; }

        public string PhoneNumber { get; set; }

        public string Email { get; set; }
    }
}

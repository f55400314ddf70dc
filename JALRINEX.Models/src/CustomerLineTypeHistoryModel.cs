/*
 * Holds one line type entry with its creation time.
 */
namespace JALRINEX.Models
{
    using System;

    public class CustomerLineTypeHistoryModel
    {
        public string LineType { get; set; }
        public DateTimeOffset? CreatedOn { get; set; }
    }
}

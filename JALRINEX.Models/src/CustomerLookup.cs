/*
 * Holds one lookup entry: numeric value, name, number and an optional client flag.
 */
using System;

namespace JALRINEX.Models
{
    public class CustomerLookup
    {
        public int value { get; set; }
        public string name { get; set; }
        public string number { get; set; }
        public Nullable<bool> IsClient { get; set; }
    }
}

/*
 * Pairs one user id with a list of screen ids; the list stays null until it is set.
 */
using System.Collections.Generic;

namespace JALRINEX.Models
{
    public class ScreenAccessLiteModel
    {
        public List<long> ScreenIds { get; set; }
        public int UserId { get; set; }
    }
}

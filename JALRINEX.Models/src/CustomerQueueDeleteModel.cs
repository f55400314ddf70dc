/*
 * Bundles arrays of order and customer ids for deletion, with DeletedBy.
 */
namespace JALRINEX.Models
{
    public class CustomerQueueDeleteModel
    {
        public int[] OrderIds { get; set; }
        public int[] CustomerIds { get; set; }
        public int DeletedBy { get; set; }
    }
}

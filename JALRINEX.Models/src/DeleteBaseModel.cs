namespace JALRINEX.Models
{
    public class DeleteBaseModel
    {
        /// <summary>
        /// Ids of all records to remove in one request, each stamped with DeletedBy.
        /// </summary>
        public int[] Ids { get; set; }

        public int DeletedBy { get; set; }
    }
}

namespace JALRINEX.Models
{
    /// <summary>
    /// Ids of archived records to restore, and the user restoring them.
    /// </summary>
    public class RestoreModel
    {
        public int[] Id { get; set; }
        public int restoredBy { get; set; }
    }
}

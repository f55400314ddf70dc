namespace JALRINEX.Models
{
    /// <summary>
    /// Search filters of the pending orders page. No member of it is read by this code.
    /// </summary>
    public class OrderPendingModel
    {
    }
}

namespace JALRINEX.Models.GridServerProcess
{
    /// <summary>
    /// One sort instruction of a grid request (the Order array of the search models). No member of
    /// it is read by this code.
    /// </summary>
    public class OrderRequestItem
    {
    }
}

namespace JALRINEX.Models.GridServerProcess
{
    /// <summary>
    /// Base of the grid list rows. No member of it is read by this code; the grid's web layer is
    /// not part of it.
    /// </summary>
    public class SearchDetail
    {
    }
}

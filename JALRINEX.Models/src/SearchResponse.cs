namespace JALRINEX.Models.GridServerProcess
{
    /// <summary>
    /// Base of the grid response models; T is the row type the grid shows. No member of it is read
    /// by this code.
    /// </summary>
    public class SearchResponse<T>
    {
    }
}

namespace JALRINEX.Models.GridServerProcess
{
    /// <summary>
    /// The global search box of a grid request (the Search property of the search models). No
    /// member of it is read by this code.
    /// </summary>
    public class SearchRequestItem
    {
    }
}

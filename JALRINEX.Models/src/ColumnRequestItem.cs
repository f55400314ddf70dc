namespace JALRINEX.Models.GridServerProcess
{
    /// <summary>
    /// One column definition of a grid request (the Columns array of the search models). No member
    /// of it is read by this code.
    /// </summary>
    public class ColumnRequestItem
    {
    }
}

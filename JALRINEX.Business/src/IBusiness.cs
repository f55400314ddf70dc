namespace JALRINEX.Business
{
    /// <summary>
    /// Marker for business services; it asks for no members.
    /// </summary>
    public interface IBusiness
    {
    }
}

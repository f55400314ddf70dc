namespace JALRINEX.Models
{
    /// <summary>
    /// Customer type of the name and address entry: a client customer needs a state, a non-client
    /// one a country code. The numbers follow GlobalEnums.CustomerType (Domestic 1, International
    /// 0).
    /// </summary>
    public enum CustomerTypeEnum : int
    {
        NonClient = 0,
        Client = 1
    }
}

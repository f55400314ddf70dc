namespace JALRINEX.Models
{
    /// <summary>
    /// The single filter for the IXRERIA and AXIM document list.
    /// </summary>
    public class IxreriaAximReportSearchModel
    {
        public string DocumentType { get; set; }
    }
}

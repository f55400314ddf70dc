using System.Collections.Generic;

namespace JALRINEX.Models
{
    /// <summary>
    /// Result envelope for screens that need data plus lookup lists. Data is dynamic because
    /// callers set members on it directly (for example Data.TradeStyleList). Lookups is created
    /// here, so callers can add to it with a collection initializer; Datas is left to the callers,
    /// which assign it before use.
    /// </summary>
    public class ResultModel
    {
        public ResultModel()
        {
            Lookups = new Dictionary<string, object>();
        }

        public dynamic Data { get; set; }
        public string ClientName { get; set; }
        public Dictionary<string, object> Lookups { get; set; }
        public IDictionary<string, IEnumerable<object>> Datas { get; set; }
    }
}

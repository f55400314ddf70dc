/*
 * Value/text pairs for lookup lists, one keyed by int and one keyed by string with an extra
 * subloan field.
 */
using JALRINEX.Models.GridServerProcess;
using System.Web;

namespace JALRINEX.Models
{
    public class BaseLookupInt{
        public int value { get; set; }
        public string text { get; set; }
	}
    public class BaseLookup
    {
        public string value { get; set; }
        public string text { get; set; }

        public string subloan { get; set; }
    }
}

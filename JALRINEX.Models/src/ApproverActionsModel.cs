using System.Web;

namespace JALRINEX.Models
{
}

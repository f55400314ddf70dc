/*
 * Declares an empty class with no members and no base type.
 */
namespace JALRINEX.Models
{
    public class RequestResponseLogs
    {
    }

}

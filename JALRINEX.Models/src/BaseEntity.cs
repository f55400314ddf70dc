/*
 * Empty base class that several entity and result types in this namespace derive from.
 */
namespace JALRINEX.Models
{
    public class BaseEntity
    {
    }
}

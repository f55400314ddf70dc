/*
 * Entity linking one user id to one optional screen id.
 */
namespace JALRINEX.Models
{
    public class ScreenAccessibility:BaseEntity
    {

        public int Id { get; set; }
        public int UserId { get; set; }
        public long? ScreenId { get; set; }
    }
}

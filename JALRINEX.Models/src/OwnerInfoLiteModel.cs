/*
 * A reduced owner record with name, SSN and contact text and no validation. OwnerPercent is
 * nullable, so an unknown share stays null rather than becoming 0.
 */
namespace JALRINEX.Models
{
    public class OwnerInfoLiteModel
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string SSN { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public int? OwnerPercent { get; set; }
    }
}

/*
 * One screen entry; a null ParentId means it has no parent, and IsChecked holds its tick state.
 */
namespace JALRINEX.Models
{   
    public class ScreenAccessModel
    {  
        public long Id { get; set; }        
        public string ScreenName { get; set; }
        public long? ParentId { get; set; }
        public bool IsChecked {   get; set;}
    }
}

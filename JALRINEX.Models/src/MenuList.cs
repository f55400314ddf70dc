/*
 * Describes one menu entry: a screen name, URL, optional header name and active flag, with a
 * nullable ParentId that may be left unset.
 */
namespace JALRINEX.Models
{
    using System;
    
    public class MenuList : BaseEntity
    {
        public int Id { get; set; }
        public string ScreenName { get; set; }
        public string URL { get; set; }
        public Nullable<int> ParentId { get; set; }
        public bool IsActive { get; set; }
        public string HeaderName { get; set; }
    }
}

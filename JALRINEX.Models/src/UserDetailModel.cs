/*
 * Plain record of one user's Id, Name, Username, Email, Phone and Ext; it declares no validation
 * attributes, so any value binds.
 */
using System.ComponentModel.DataAnnotations;


namespace JALRINEX.Models

{

    public class UserDetailModel

    {

        public int Id { get; set; }
        public string Name { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }        
        public string Phone { get; set; }
        public string Ext { get; set; }
    }

}

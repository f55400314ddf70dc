/*
 * Generic result wrapper holding an id, a numeric status, a message and two untyped payload slots.
 */
namespace JALRINEX.Models
{    
    public class ResponseModel
    {
        public int Id { get; set; }
        public int Status { get; set; }
        public string Message { get; set; }        
        public object ResponseObject { get; set; }
        public object Data { get; set; }
    }
}

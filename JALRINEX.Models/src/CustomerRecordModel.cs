/*
 * Holds one customer's number, name, address and phone as plain strings, tied to a client by
 * ClientNo and to CustomerId. RefactorCustomerType is nullable, so a customer may carry no type.
 */
namespace JALRINEX.Models
{
    public class CustomerRecordModel
    {
        public int Id { get; set; }
        public int? RefactorCustomerType { get; set; }
        public int CustomerId { get; set; }
        public string ClientNo { get; set; }
        public string CustomerNo { get; set; }
        public string CustomerName { get; set; }
        public string CustomerAddress1 { get; set; }
        public string CustomerAddress2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string zip { get; set; }
        public string Country { get; set; }
        public string Countrycode { get; set; }
        public string PhoneNumber { get; set; }
    }
}

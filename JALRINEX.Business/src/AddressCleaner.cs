using System.Linq;
using System.Text.RegularExpressions;

namespace JALRINEX.Business
{
    /// <summary>
    /// Brings names, addresses and phone numbers to one form, so the cleaned copy kept in
    /// CustomerCleanedAddress can be compared with a newly entered customer.
    /// </summary>
    public class AddressCleaner : IAddressCleaner
    {
        public string CleanName(string customerName)
        {
            return customerName == null ? null : Regex.Replace(customerName.ToUpper(), @"\s+", " ").Trim();
        }

        public string CleanAddress(string address)
        {
            return address == null ? null : Regex.Replace(address.ToUpper(), @"\s+", " ").Trim();
        }

        public string CleanPhone(string phoneNumber)
        {
            // "555-555-5555" becomes "5555555555", the placeholder form the customer match skips.
            return phoneNumber == null ? null : new string(phoneNumber.Where(c => !char.IsLetter(c) && c != ' ' && c != '-' && c != '!').ToArray()).Trim();
        }
    }
}

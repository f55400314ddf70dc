namespace JALRINEX.Business
{
    /// <summary>
    /// Normalises names, addresses and phone numbers before they are stored or compared.
    /// </summary>
    public interface IAddressCleaner
    {

        /// <summary>
        /// Cleans a name, usually of a bank, by upper casing, getting rid of multiple spaces.
        /// </summary>
        /// <param name="customerName">Name of the customer.</param>
        /// <returns></returns>
        string CleanName(string customerName);

        /// <summary>
        /// Cleans the address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns></returns>
        string CleanAddress(string address);

        /// <summary>
        /// Cleans a phone number by taking out all alphabetic characters, spaces, hyphens, exclamation marks
        /// and then trimming the start and end points.
        /// </summary>
        /// <param name="phoneNumber">The phone number</param>
        /// <returns></returns>
        string CleanPhone(string phoneNumber);
    }
}

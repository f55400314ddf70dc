using System.Security.Cryptography;
using System.Text;

namespace JALRINEX.Common
{
    /// <summary>
    /// Random first passwords for new client logins (mailed to the client).
    /// </summary>
    public static class PasswordGenerator
    {
        private const string Characters = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz23456789";

        /// <summary>
        /// A password of the given length drawn from a cryptographic random source, letters and
        /// digits only (0/O and 1/l/I left out, as the password is read from an e-mail).
        /// </summary>
        public static string GetRandomPassword(int length)
        {
            StringBuilder password = new StringBuilder(length);
            byte[] buffer = new byte[1];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                while (password.Length < length)
                {
                    random.GetBytes(buffer);
                    // Bytes past the last whole multiple of the set's size are skipped, so every
                    // character is equally likely.
                    if (buffer[0] < 256 - (256 % Characters.Length))
                    {
                        password.Append(Characters[buffer[0] % Characters.Length]);
                    }
                }
            }
            return password.ToString();
        }
    }
}

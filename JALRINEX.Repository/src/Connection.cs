using System.Configuration;

namespace JALRINEX.Repository
{
    public static class Connection
    {
        public static string GetConnectionString()
        {
            // Throws NullReferenceException when no connection string named JALRINEX is
            // configured.
            return ConfigurationManager.ConnectionStrings["JALRINEX"].ToString();
        }
    }
}

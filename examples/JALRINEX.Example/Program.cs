using System;
using JALRINEX.Business;
using JALRINEX.Models;
using Ninject;

namespace JALRINEX.Example
{
    /// <summary>
    /// Plays the missing web host's part: the same kernel set-up as the start, then one business
    /// interface resolved and called, as a controller would.
    /// Usage: JALRINEX.Example.exe [country] [abbreviation]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            IKernel kernel = JALRINEX.Batch.Program.CreateKernel();
            // One resolution per request, as the web host does: a repository's context ends with its save.
            ResponseModel response = kernel.Get<ICountry>().Save(new CountryModel
            {
                Country = args.Length > 0 ? args[0] : "Canada",
                Abbreviation = args.Length > 1 ? args[1] : "CA",
                IsActive = true,
                CreatedBy = 1
            });
            Console.WriteLine("Save: status " + response.Status + ", " + response.Message);
            foreach (CountryModel item in kernel.Get<ICountry>().GetCountryList())
            {
                Console.WriteLine(item.Id + "\t" + item.Abbreviation + "\t" + item.Country);
            }
            return 0;
        }
    }
}

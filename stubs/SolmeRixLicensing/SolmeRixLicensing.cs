// Stand-in for the maker's licensing library and its licence servers, which cannot be had here.
// It keeps the licence check in force: activation and deactivation always refuse and store
// nothing, the local check always fails, no licence file is listed, and the licence server
// query answers as a server that refuses, without opening any connection.
using System.Collections.Generic;

public class LicFile
{
    public string fileName { get; set; }
}

public static class SolmeRixLicensing
{
    public static bool LocalCheck(string product)
    {
        return false;
    }

    public static List<LicFile> GetCurrentLicenses()
    {
        return new List<LicFile>();
    }

    public static bool ActivateLicense(string email, string key, string product, string proxy)
    {
        return false;
    }

    public static bool DeActivateLicense(string email, string key, string product, string proxy)
    {
        return false;
    }
}

namespace Remote
{
    public static class AsynchronousClient
    {
        /// <summary>
        /// Answers "product|False", as a licence server that refuses the product.
        /// </summary>
        public static string QueryLS(string machine, int port, string product)
        {
            return product + "|False";
        }
    }
}

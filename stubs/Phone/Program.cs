// Stand-in for the phone's OS: a console that starts TalleTra's App and plays screen and finger.
// Usage: Phone [--ios] [--tablet] [backend address]; the address may also come from TALLETRA_URL.
using System;
using System.Linq;

namespace Phone
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var oPhone = new Phone();
            string sUrl = args.FirstOrDefault(a => !a.StartsWith("--")) ?? Environment.GetEnvironmentVariable("TALLETRA_URL");
            oPhone.Start(args.Contains("--ios"), args.Contains("--tablet"), sUrl);
            Console.Write(oPhone.Flush() + oPhone.Screen());
            string sLine;
            while ((sLine = Console.ReadLine()) != null && sLine.Trim() != "quit")
            {
                Console.WriteLine("> " + sLine);
                Console.Write(oPhone.Run(sLine));
            }
        }
    }
}

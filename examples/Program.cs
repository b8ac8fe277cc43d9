// One small example per library; the first argument picks which one runs.
using System;

namespace Examples
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "finstat":
                    // finstat <ico> <apiUrl> <apiKey> <privateKey>
                    Console.WriteLine(new ElreNo.FinstatClient().GetCompany(args[1], args[2], args[3], args[4], "1", "examples"));
                    return 0;
                default:
                    Console.Error.WriteLine("usage: Examples finstat <ico> <apiUrl> <apiKey> <privateKey>");
                    return 2;
            }
        }
    }
}

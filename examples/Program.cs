// One small example per library; the first argument picks which one runs.
using System;
using System.Linq;
using System.Reflection;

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
                case "sgn":
                    // sgn <Method> <args...>: calls the SgnClass method as a COM client would
                    var sgn = new OnSignClass.SgnClass();
                    MethodInfo method = typeof(OnSignClass.SgnClass).GetMethod(args[1]);
                    object[] values = method.GetParameters()
                        .Select((p, i) => Convert.ChangeType(args[i + 2], p.ParameterType)).ToArray();
                    Console.WriteLine(method.Invoke(sgn, values) ?? "(no return value)");
                    return 0;
                default:
                    Console.Error.WriteLine("usage: Examples finstat <ico> <apiUrl> <apiKey> <privateKey>\n" +
                        "       Examples sgn <Method> <args...>");
                    return 2;
            }
        }
    }
}

// Host program's start: dotnet run --project stubs/Host -- FOLDER [PORT]. Prints the screen, then
// reads one gesture a line from standard input and prints the screen again after each.
using System;
using NationalInstruments.Security.Authentication.Client;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Host FOLDER [PORT]");
                return 2;
            }
            using (var session = new Session(args[0], args.Length > 1 ? int.Parse(args[1]) : 0, NIAuthenticator.BackendSecurityStatus.SecurityEnabled, "GetSyslog"))
            {
                Console.Write(session.Screen());
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0)
                    {
                        continue;
                    }
                    Console.WriteLine("> " + line);
                    try
                    {
                        if (!session.Do(line))
                        {
                            Console.WriteLine("application exited");
                            break;
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("host: " + e.Message);
                    }
                    Console.Write(session.Screen());
                }
            }
            return 0;
        }
    }
}

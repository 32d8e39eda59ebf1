// The start command of the Android host stand-in:
//   dotnet run --project stubs/AndroidHost -- DEVICE.json FILES_DIR ACTIVITY [--text TEXT] [ACTION ...]
// ACTION is wait:MS, menu:ID, toolbar:ID, tap:ID-or-text, type:TEXT, type:ID=TEXT, press:BUTTON,
// grant, deny, back, pause, resume or print (the screen is printed after the last action too).
using System;
using System.Linq;

namespace AndroidHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: DEVICE.json FILES_DIR ACTIVITY [--text TEXT] [ACTION ...]");
                return 2;
            }
            var rest = args.Skip(3).ToList();
            string text = null;
            var textAt = rest.IndexOf("--text");
            if (textAt >= 0 && textAt + 1 < rest.Count)
            {
                text = rest[textAt + 1];
                rest.RemoveRange(textAt, 2);
            }
            var host = AppHost.Start(args[0], args[1], args[2], text);
            foreach (var action in rest)
            {
                if (action == "print")
                {
                    Console.Write(host.Screen());
                    continue;
                }
                Console.WriteLine("> " + action);
                host.Do(action);
            }
            Console.Write(host.Screen());
            return 0;
        }
    }
}

// The phone: starts the app, prints what the screen shows, and takes one touch per line from standard input
// (tap <text> | back | menu | resume). End of input closes the app.
using System;

namespace AndroidHost
{
    public static class Program
    {
        public static int Main()
        {
            var phone = new PhoneHost();
            phone.Start();
            Console.WriteLine(phone.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                    continue;
                Console.WriteLine("> " + line.Trim());
                phone.Input(line);
                Console.WriteLine(phone.Screen());
            }
            phone.Stop();
            return 0;
        }
    }
}

// Stand-in for update.exe, the separate updater that the program starts after an upgrade answer: it
// reads the two files that the program wrote into updateinfo beside it, prints them and exits. It
// downloads and replaces nothing.
using System;
using System.IO;

namespace Update
{
    static class Program
    {
        static void Main()
        {
            string folder = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location.Replace('\\', '/')), "updateinfo");
            Console.WriteLine("update: " + File.ReadAllText(Path.Combine(folder, "updatenote.txt")));
            foreach (string file in File.ReadAllLines(Path.Combine(folder, "updatefilelist.txt")))
            {
                Console.WriteLine("update: " + file);
            }
        }
    }
}

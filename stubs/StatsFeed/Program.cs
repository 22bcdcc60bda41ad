// Stand-in for the Stats datafeed server: the console program around StatsFeedServer.
using System;
using System.Linq;
using System.Threading;

namespace StatsFeed
{
    class Program
    {
        /// <summary>
        /// StatsFeed.exe PORT USERID PASSWORD [DOCUMENT.xml ...]
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: StatsFeed.exe PORT USERID PASSWORD [DOCUMENT.xml ...]");
                return 2;
            }
            StatsFeedServer server = new StatsFeedServer(int.Parse(args[0]), args[1], args[2], args.Skip(3), 30);
            server.Start();
            Console.WriteLine("listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}

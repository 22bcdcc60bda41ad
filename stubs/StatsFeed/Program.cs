// Stand-in for the Stats datafeed server: the console program around StatsFeedServer.
using System;
using System.Collections.Generic;
using System.Threading;

namespace StatsFeed
{
    class Program
    {
        /// <summary>
        /// StatsFeed.exe PORT USERID PASSWORD [--ping SECONDS] [DOCUMENT.xml ...]
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: StatsFeed.exe PORT USERID PASSWORD [--ping SECONDS] [DOCUMENT.xml ...]");
                return 2;
            }
            int pingSeconds = 30;
            List<string> documents = new List<string>();
            for (int i = 3; i < args.Length; i++)
            {
                if (args[i] == "--ping" && i + 1 < args.Length)
                    pingSeconds = int.Parse(args[++i]);
                else
                    documents.Add(args[i]);
            }
            StatsFeedServer server = new StatsFeedServer(int.Parse(args[0]), args[1], args[2], documents, pingSeconds);
            server.Start();
            Console.WriteLine("listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}

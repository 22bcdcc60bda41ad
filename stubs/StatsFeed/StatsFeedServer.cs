// Stand-in for the Stats datafeed server, which can't be had here. It listens on 127.0.0.1 only,
// logs one client at a time in with the user id and password it was started with, sends each
// XML document file it was given framed as ##BEGIN <file name> <document> ##END, then "Ping"
// every few seconds until the client goes away.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StatsFeed
{
    public class StatsFeedServer
    {
        private readonly TcpListener m_listener;
        private readonly string m_userid;
        private readonly string m_password;
        private readonly List<string> m_documents;
        private readonly int m_pingSeconds;
        private volatile bool m_stopped;

        public StatsFeedServer(int port, string userid, string password, IEnumerable<string> documents, int pingSeconds)
        {
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_userid = userid;
            m_password = password;
            m_documents = new List<string>(documents);
            m_pingSeconds = pingSeconds;
        }

        /// <summary>
        /// The port it listens on; useful when it was started on port 0.
        /// </summary>
        public int Port
        {
            get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            m_listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            m_stopped = true;
            m_listener.Stop();
        }

        private void Serve()
        {
            while (!m_stopped)
            {
                Socket client;
                try
                {
                    client = m_listener.AcceptSocket();
                }
                catch (SocketException)
                {
                    return;
                }
                Console.WriteLine("connected: " + client.RemoteEndPoint);
                try
                {
                    if (Login(client))
                        Feed(client);
                }
                catch (Exception x)
                {
                    Console.WriteLine("error: " + x.Message);
                }
                client.Close();
                Console.WriteLine("disconnected");
            }
        }

        private bool Login(Socket client)
        {
            Send(client, "Logon:");
            string user = ReadLine(client);
            Send(client, "Password:");
            string pass = ReadLine(client);
            if (user != m_userid || pass != m_password)
            {
                Send(client, "Logon Failed");
                Console.WriteLine("refused: " + user);
                return false;
            }
            Send(client, "Logon Successful");
            Console.WriteLine("logged in: " + user);
            return true;
        }

        private void Feed(Socket client)
        {
            // The client reads the login reply on its own; data follows a moment later.
            Thread.Sleep(500);
            foreach (string file in m_documents)
            {
                Send(client, "##BEGIN " + Path.GetFileName(file) + "\r\n" + File.ReadAllText(file) + "##END");
                Console.WriteLine("sent: " + Path.GetFileName(file));
            }
            DateTime nextPing = DateTime.Now.AddSeconds(m_pingSeconds);
            while (!m_stopped)
            {
                if (client.Poll(100000, SelectMode.SelectRead) && client.Available == 0)
                    return;
                if (client.Available > 0)
                    client.Receive(new byte[client.Available]);
                if (DateTime.Now >= nextPing)
                {
                    Send(client, "Ping");
                    nextPing = DateTime.Now.AddSeconds(m_pingSeconds);
                }
            }
        }

        private static void Send(Socket client, string text)
        {
            client.Send(Encoding.UTF8.GetBytes(text));
        }

        private static string ReadLine(Socket client)
        {
            StringBuilder line = new StringBuilder();
            byte[] one = new byte[1];
            while (client.Receive(one) == 1 && one[0] != '\n')
            {
                if (one[0] != '\r')
                    line.Append((char)one[0]);
            }
            return line.ToString();
        }
    }
}

/*
 * Keeps a TCP connection to the datafeed server and turns its byte stream into XML documents. Read
 * owns the loop: Connect dials the configured server and port, and Login answers the prompts.
 * Incoming bytes are then decoded into m_XmlString, and GetXml cuts each ##BEGIN...##END frame out
 * of that buffer for XMLParser. Timeouts and errors end Read after setting
 * Globals.restartDatafeed.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BLSoft;

namespace DBUpdater
{
    public class SocketWorker
    {
        private const string BEGIN = "##BEGIN";
        private const string END = "##END";
        private const string XML_PREFIX = "<?xml version";
        private const string PING = "Ping";

        /// <summary>
        /// Holds decoded text not yet consumed as frames; a frame split across reads waits here
        /// until its ##END arrives.
        /// </summary>
        private string m_XmlString; // buffer to hold xml data
        /// <summary>
        /// Time of the last received data, used by Read to drop the connection after six minutes of
        /// silence.
        /// </summary>
        private DateTime m_lastRead;

        /// <summary>
        /// Makes up to three connect-and-login attempts, pausing three seconds after each failure.
        /// Returns true at the first login on a connected socket, and false when none succeeds.
        /// </summary>
        public bool TestConnection()
        {
            bool bConnected = false;            
            ErrorLog.Log(ErrorLogType.Status, "Testing Stats Inc. IP Connection");
            for (int i = 0; i <= 2; i++)
            {
                using (Socket O_Socket = Connect())
                {
                    if ((null != O_Socket) && (Login(O_Socket)))
                    {
                        bConnected = O_Socket.Connected;
                        if ((O_Socket != null) && O_Socket.Connected)
                        {
                            O_Socket.Close();
                            return true;
                        }
                    }
                }

                Thread.Sleep(3000);
            }

            return bConnected;
        }

        /// <summary>
        /// Creates a socket and connects to the server
        /// </summary>
        /// <returns></returns>	
        private Socket Connect()
        {
            Socket socket = null;
            ErrorLog.Log(ErrorLogType.Status, "Connecting to socket");
            try
            {
                // Resolving the host first makes a name-lookup failure throw here, so it is logged
                // like any connect failure.
                Dns.GetHostAddresses(Globals.DatafeedServer);

                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                socket.Connect(Globals.DatafeedServer, Globals.DatafeedPort);
                ErrorLog.Log(ErrorLogType.Status, "Connected to socket");
            }
            catch (Exception e)
            {
                ErrorLog.Log(ErrorLogType.ErrorLog, "SocketWorker Connect(): " + e.Message);
                if (socket != null)
                    socket.Close();
                return null;
            }

            return socket;
        }

        /// <summary>
        /// Walks the server's three-step text logon, returning false as soon as a reply does not
        /// start with the expected prompt. Each Receive reuses one 255-byte buffer, and only
        /// prefixes are checked.
        /// </summary>
        private bool Login(Socket socket)
        {
            try
            {
                byte[] dataBuffer = new byte[255];
                socket.Receive(dataBuffer);

                ErrorLog.Log(ErrorLogType.Status, Encoding.ASCII.GetString(dataBuffer));
                if (Encoding.ASCII.GetString(dataBuffer).StartsWith("Logon:"))
                {
                    socket.Send(Encoding.ASCII.GetBytes(Globals.DatafeedUserid + "\r\n"));
                }
                else
                {
                    return false;
                }

                socket.Receive(dataBuffer);
                ErrorLog.Log(ErrorLogType.Status, Encoding.ASCII.GetString(dataBuffer));
                if (Encoding.ASCII.GetString(dataBuffer).StartsWith("Password:"))
                {
                    socket.Send(Encoding.ASCII.GetBytes(Globals.DatafeedPassword + "\r\n"));
                }
                else
                {
                    return false;
                }

                socket.Receive(dataBuffer);
                ErrorLog.Log(ErrorLogType.Status, Encoding.ASCII.GetString(dataBuffer));
                if (!(Encoding.ASCII.GetString(dataBuffer).StartsWith("Logon Successful")))
                {
                    return false;
                }

                // The success reply seeds the frame buffer, so any feed data that arrived in the
                // same read as that reply is kept for GetXml.
                m_XmlString = Encoding.ASCII.GetString(dataBuffer);
            }
            catch (Exception e)
            {
                ErrorLog.Log(ErrorLogType.ErrorLog, "SocketWorker Login(): " + e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Extracts at most one frame per call and returns true only when the frame yields XML;
        /// Read keeps calling until it gets false. Example: for "##BEGINok &lt;?xml
        /// version...&gt;##ENDxy", "ok" goes to the status line, the XML is returned, and the
        /// buffer becomes "xy".
        /// </summary>
        private bool GetXml(out string xml)
        {
            xml = string.Empty;
            
            if (m_XmlString.Length > 0)
            {
                int iStartPos = m_XmlString.IndexOf(BEGIN); // BEGIN
                if (iStartPos != -1)
                {
                    int iEndPos = m_XmlString.IndexOf(END); // END
                    if (iEndPos != -1)
                    {
                        // error checking (should never happen)
                        if (iEndPos < iStartPos)
                        {
                            // An end marker ahead of the start is dropped together with everything
                            // before the start, so the next call begins at ##BEGIN.
                            if (iStartPos > 0)
                                m_XmlString = m_XmlString.Remove(0, iStartPos);
                            return false;
                        }

                        // b is the first character after ##BEGIN and L the first after ##END; with
                        // markers at 0 and 40, b is 7 and L is 45.
                        int b = iStartPos + BEGIN.Length;
                        int L = iEndPos + END.Length;
                        xml = m_XmlString.Substring(b, (iEndPos - b));

                        int i = xml.IndexOf(XML_PREFIX);
                        if (i != -1)
                        {
                            Globals.Form.UpdateStatus(xml.Substring(0, i).Trim());
                            xml = xml.Substring(i);

                            m_XmlString = m_XmlString.Substring(L);
                            return true;
                        }

                        // A frame without an XML declaration is discarded and false is returned,
                        // so Read stops draining until more bytes arrive.
                        m_XmlString = m_XmlString.Substring(L);
                        return false;
                    }
                }
                else
                {
                    // With no start marker, a Ping keepalive clears the buffer unless a '#' shows
                    // a marker may be partly received. The ping is shown on the status line either
                    // way.
                    iStartPos = m_XmlString.IndexOf(PING);
                    if (iStartPos != -1)
                    {
                        if (!m_XmlString.Contains("#"))
                            m_XmlString = string.Empty;
                        Globals.Form.UpdateStatus(PING);
                    }
                }
            }

            return false;
        }

        public void Read(BackgroundWorker bgworker)
        {
            Globals.db = new DatabaseAccessor();
            m_XmlString = string.Empty;

            bool first_connect = true;
            while (!bgworker.CancellationPending)
            {
                // Waits three seconds before every reconnect, but not before the first connect.
                if (first_connect)
                    first_connect = false;
                else
                    Thread.Sleep(3000);

                using (Socket O_Socket = Connect())
                {
                    if ((O_Socket != null) && (Login(O_Socket)))
                    {
                        // Starting the silence timer at login means a connection that never sends
                        // data is dropped after six minutes.
                        m_lastRead = DateTime.Now;
                        // Keeps the bytes of a character split across two reads until the rest
                        // arrives.
                        Decoder decoder = Encoding.UTF8.GetDecoder();

                        while (!bgworker.CancellationPending)
                        {
                            try
                            {
                                if (O_Socket.Available > 0)
                                {
                                    m_lastRead = DateTime.Now;
                                    byte[] dataBuffer = new byte[O_Socket.Available];
                                    O_Socket.Receive(dataBuffer);                                    

                                    string xml;
                                    char[] chars = new char[decoder.GetCharCount(dataBuffer, 0, dataBuffer.Length)];
                                    decoder.GetChars(dataBuffer, 0, dataBuffer.Length, chars, 0);
                                    m_XmlString += new string(chars);

                                    while (GetXml(out xml))
                                    {
                                        XMLParser.ParseXML(xml);
                                    }
                                }
                                
                                TimeSpan timeElapsed = DateTime.Now.Subtract(m_lastRead);
                                // Minutes is the minutes part of the interval. With the loop
                                // checking every 10 ms, it reaches 6 at six minutes of silence.
                                if (timeElapsed.Minutes >= 6)
                                {
                                    // Setting the flag and returning ends this worker run rather
                                    // than reconnecting in the loop, leaving the reconnect to the
                                    // code that reads the flag.
                                    Globals.restartDatafeed = true;
                                    O_Socket.Close();
                                    return; // reconnect to datafeed
                                }

                                Thread.Sleep(10);
                            }
                            catch (Exception o_Except)
                            {
                                ErrorLog.Log(ErrorLogType.ErrorLog, "SocketWorker Read(): " + o_Except.Message);
                                Globals.restartDatafeed = true;
                                O_Socket.Close();
                                return; // reconnect to datafeed
                            }
                        }
                    }

                    if (O_Socket != null)
                        O_Socket.Close();
                }
            }

            if (!bgworker.CancellationPending)
                Globals.restartDatafeed = true; // reconnect to datafeed
        }
    }
}

/*
 * Tests how SocketWorker cuts the incoming byte stream into framed documents. A loopback
 * TcpListener plays the feed's login prompts and then sends chosen chunks, pausing 400 ms before
 * each one. Each test runs App.Read until a database condition holds, then checks what the parser
 * wrote or what the status box shows.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DBUpdater.Tests
{
    /// <summary>
    /// SocketWorker's framing of the stream, fed by a server that sends raw chunks after the login.
    /// </summary>
    public class FramingTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so Db.Reset runs before each one.
        /// </summary>
        public FramingTests()
        {
            Db.Reset();
        }

        static string Game(long code)
        {
            return Feed.Score("nba-scores", "nba-score", "status=\"Pre-Game\"", code: code);
        }

        static long Games()
        {
            return Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM score"));
        }

        /// <summary>
        /// Logs the client in, then sends each chunk in a read of its own, until the condition
        /// holds.
        /// </summary>
        static void Serve(Func<bool> until, params string[] chunks)
        {
            Serve(until, chunks.Select(chunk => Encoding.UTF8.GetBytes(chunk)).ToArray());
        }

        static void Serve(Func<bool> until, params byte[][] chunks)
        {
            // Port 0 lets the system pick a free port. That port is copied into Globals so the
            // SocketWorker connects here instead of to the real feed.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Globals.DatafeedServer = "127.0.0.1";
            Globals.DatafeedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            Thread server = new Thread(() =>
            {
                using (Socket client = listener.AcceptSocket())
                {
                    byte[] buffer = new byte[255];
                    // The client must answer Logon: and Password: with one send each. The final
                    // prompt expects no reply.
                    foreach (string prompt in new[] { "Logon:", "Password:", "Logon Successful" })
                    {
                        client.Send(Encoding.ASCII.GetBytes(prompt));
                        if (prompt != "Logon Successful")
                            client.Receive(buffer);
                    }
                    foreach (byte[] chunk in chunks)
                    {
                        Thread.Sleep(400);
                        client.Send(chunk);
                    }
                    // Holds the socket open after the last chunk so the client can finish reading
                    // before the using block closes it.
                    Thread.Sleep(5000);
                }
            }) { IsBackground = true };
            server.Start();
            try
            {
                App.Read(new SocketWorker(), until);
            }
            finally
            {
                // Stopping the listener in finally frees the port even when App.Read throws.
                listener.Stop();
            }
        }

        [Fact]
        public void TwoFramesInOneReadBothLand()
        {
            // Both frames go out in a single send, so one read holds two frames and must still
            // yield two score rows.
            Serve(() => Games() == 2, Feed.Frame("first", Game(1)) + Feed.Frame("second", Game(2)));

            Assert.Equal(2, Games());
        }

        [Fact]
        public void AFrameSplitAcrossReadsLands()
        {
            string frame = Feed.Frame("split", Game(1));
            // Cuts at 30 and 130 fall inside the XML. The first read therefore carries the
            // 15-character header line and only the start of the document.
            Serve(() => Games() == 1, frame.Substring(0, 30), frame.Substring(30, 100), frame.Substring(130));

            Assert.Equal(1, Games());
        }

        [Fact]
        public void ACharacterSplitAcrossReadsLandsWhole()
        {
            byte[] frame = Encoding.UTF8.GetBytes(Feed.Frame("accent", Game(1).Replace("name=\"A\"", "name=\"Montréal\"")));
            // The accented letter is the only non-ASCII character in the frame. Cutting one byte
            // past its UTF-8 lead byte 0xC3 leaves the character's second byte for the next read,
            // and the name must still be stored whole.
            int cut = Array.IndexOf(frame, (byte)0xC3) + 1;
            Serve(() => Games() == 1, frame.Take(cut).ToArray(), frame.Skip(cut).ToArray());

            Assert.Equal("Montréal", Db.Scalar("SELECT name FROM team WHERE code='AAA'"));
        }

        [Fact]
        public void AFrameWithoutXmlIsDroppedAndTheNextOneLands()
        {
            // The first frame parses to a document with no score, so only the second frame's game
            // code, 7, may appear in the score table.
            Serve(() => Games() == 1, Feed.Frame("no document", "<sports-statistics/>"), Feed.Frame("next", Game(7)));

            Assert.Equal(7L, Db.Scalar("SELECT datafeedID FROM score"));
        }

        [Fact]
        public void APingIsShownAsTheStatus()
        {
            TextBox status = App.Get<TextBox>(App.Form, "textBoxStatus");
            App.OnUi(() => status.Text = string.Empty);
            // Ping is sent bare, with no ##BEGIN or ##END around it. The read stops once the
            // status box ends with it.
            Serve(() => App.OnUi(() => status.Text).EndsWith("Ping"), "Ping");

            Assert.EndsWith("\r\nPing", App.OnUi(() => status.Text));
        }
    }
}

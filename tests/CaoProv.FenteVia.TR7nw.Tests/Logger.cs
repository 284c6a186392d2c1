/*
 * Test fixture that connects a controller the way the CAO engine would. DEST_URI points to a
 * loopback URI on a free port, and the fixture sends multipart POSTs to the server the controller
 * starts there. OnMessage events are collected in Messages, and Dispose disconnects the
 * controller, which stops the server. The assembly attribute runs the tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CaoProv.FenteVia.TR7nw;
using ORiN2.ManagedCaoProvBase;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CaoProv.FenteVia.TR7nw.Tests
{
    /// <summary>
    /// A connected controller as the engine drives it, and a logger's multipart POSTs to it.
    /// </summary>
    public class Logger : IDisposable
    {
        /// <summary>
        /// The option string is appended straight after this URI, so any extra options passed to
        /// the constructor must start with a comma, for example ",TYPE=2".
        /// </summary>
        public readonly string Uri = "http://127.0.0.1:" + FreePort() + "/";
        public readonly CaoManagedProvController Controller = new CaoManagedProvController();
        public readonly List<CaoManagedProvMessageBase> Messages = new List<CaoManagedProvMessageBase>();

        public Logger(string option = "")
        {
            // Messages is filled under a lock because the server may raise events off the test's
            // thread; tests wait for the count before reading it.
            Controller.OnMessage += message => { lock (Messages) Messages.Add(message); };
            Controller.Connect("tr7", "DEST_URI=" + Uri + option);
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free port. The listener is stopped right away so that
            // the controller can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Posts "T=command,S=serial" CRLF and the payload as one file part; returns the reply's bytes.
        /// </summary>
        public byte[] Post(string command, byte[] payload = null)
        {
            // Body layout: opening boundary, part headers, a blank line, the command line ending
            // in CRLF, the payload, then the closing boundary.
            var body = new List<byte>();
            body.AddRange(Encoding.ASCII.GetBytes("--b0undary\r\nContent-Disposition: form-data; name=\"file\"; filename=\"data\"\r\n"
                + "Content-Type: application/octet-stream\r\n\r\n" + command + "\r\n"));
            // With no payload, the part holds only the command line.
            body.AddRange(payload ?? new byte[0]);
            body.AddRange(Encoding.ASCII.GetBytes("\r\n--b0undary--\r\n"));
            var request = (HttpWebRequest)WebRequest.Create(Uri);
            request.Method = "POST";
            // Each post opens and closes its own connection.
            request.KeepAlive = false;
            request.ContentType = "multipart/form-data; boundary=b0undary";
            using (var stream = request.GetRequestStream())
            {
                stream.Write(body.ToArray(), 0, body.Count);
            }
            // A stopped or disconnected server makes this throw WebException, which the tests
            // check for.
            using (var response = request.GetResponse())
            using (var reply = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(reply);
                return reply.ToArray();
            }
        }

        /// <summary>
        /// The payload and the reply both pass through ASCII, so use this only for text.
        /// </summary>
        public string PostText(string command, string payload = "")
        {
            return Encoding.ASCII.GetString(Post(command, Encoding.ASCII.GetBytes(payload)));
        }

        /// <summary>
        /// Each call adds the variable again and returns its current Value.
        /// </summary>
        public object Get(string name)
        {
            return Controller.AddVariable(name, "").Value;
        }

        public void Dispose()
        {
            Controller.Disconnect();
        }
    }
}

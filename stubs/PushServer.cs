// Stand-in for the site's push server (its /pnfw/register/ endpoint), which can't be had here: an
// HttpListener on loopback that keeps and prints each registration posted to it and answers with it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace Stubs
{
    public class PushServer
    {
        readonly HttpListener listener = new HttpListener();

        /// <summary>Starts listening on a free loopback port.</summary>
        public PushServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/pnfw/register/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(Serve);
        }

        public string Url { get; }

        public List<string> Registrations { get; } = new List<string>();

        async Task Serve()
        {
            while (true)
            {
                var context = await listener.GetContextAsync();
                var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                var registration = "token=" + form["token"] + " os=" + form["os"];
                Registrations.Add(registration);
                Console.WriteLine("push server: registered " + registration);
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes("registered " + registration));
                context.Response.Close();
            }
        }
    }
}

// Stand-in for BestHTTP (BestHTTP.HTTPRequest): the game's own server is not rebuilt and nothing goes on the network.
// Send only records the request in HTTPRequest.Sent (tests read it) and prints it to the console.
using System;
using System.Collections.Generic;

namespace BestHTTP
{
    public class HTTPRequest
    {
        public static readonly List<HTTPRequest> Sent = new List<HTTPRequest>();

        public Uri Uri { get; private set; }

        public HTTPRequest(Uri uri)
        {
            Uri = uri;
        }

        public void Send()
        {
            Sent.Add(this);
            Console.WriteLine("HTTPRequest: " + Uri);
        }
    }
}

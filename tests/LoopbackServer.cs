/*
 * A minimal HTTP server on a loopback port that makes itself the process-wide default web proxy,
 * so requests sent through WebRequest's default proxy reach it and each gets the same body back.
 * The constructor starts listening, then starts a background thread that serves one connection at
 * a time, then installs the proxy. Dispose puts back the proxy that was in place at construction.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

// Answers every request with one body, as the update and news servers reached through the proxy setting.
sealed class LoopbackServer : IDisposable
{
    /// <summary>
    /// Port 0 lets the system pick a free port, which the constructor reads back from LocalEndpoint
    /// to build the proxy address.
    /// </summary>
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly IWebProxy saved = WebRequest.DefaultWebProxy;
    readonly string Body;
    public string LastRequest;

    public LoopbackServer(string body)
    {
        Body = body;
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
    }

    void Serve()
    {
        // Stopping the listener makes AcceptTcpClient throw, which lands in the empty catch and
        // ends the thread.
        try
        {
            while (true)
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    LastRequest = reader.ReadLine();
                    // Skips the remaining header lines up to the blank line that ends them; any
                    // request body is not read.
                    while (reader.ReadLine() != "") { }
                    byte[] body = Encoding.UTF8.GetBytes(Body);
                    // Content-Length counts UTF-8 bytes rather than characters, so non-ASCII text
                    // in the body arrives whole.
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: text/xml\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
        }
        catch (Exception) { }
    }

    /// <summary>Refuses connections from now on, as a server that is down.</summary>
    public LoopbackServer Stop()
    {
        listener.Stop();
        return this;
    }

    public void Dispose()
    {
        WebRequest.DefaultWebProxy = saved;
        listener.Stop();
    }
}

// Stands in for the game's config server (getgameinfo.php), which PJSwitch asks through the http_proxy setting.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class ConfigServer
{
    // Listens on 127.0.0.1:port (0: any free port) on a background thread; Stop() the listener to end it.
    public static TcpListener Start(int port, int state, int comment)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() => Serve(listener, state, comment)) { IsBackground = true }.Start();
        return listener;
    }

    // Answers each connection in turn until the listener is stopped.
    public static void Serve(TcpListener listener, int state, int comment)
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException) { return; }
            using (client)
            {
                try { Answer(client.GetStream(), state, comment); }
                catch (Exception e) when (e is IOException || e is SocketException) { }
            }
        }
    }

    static void Answer(NetworkStream stream, int state, int comment)
    {
        stream.ReadTimeout = 5000;
        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
        string requestLine = reader.ReadLine() ?? "";
        string header;
        while (!string.IsNullOrEmpty(header = reader.ReadLine())) { }
        string[] parts = requestLine.Split(' ');
        string target = parts.Length > 1 ? parts[1] : "";
        int q = target.IndexOf('?');
        bool found = q >= 0 && target.Substring(0, q).Contains("getgameinfo.php")
            && Array.Exists(target.Substring(q + 1).Split('&'), p => p.StartsWith("gameid="));
        string body = found ? "{\"state\":" + state + ",\"comment\":" + comment + "}" : "Not Found";
        byte[] bytes = Encoding.UTF8.GetBytes(body);
        string head = (found ? "HTTP/1.1 200 OK\r\nContent-Type: application/json" : "HTTP/1.1 404 Not Found\r\nContent-Type: text/plain")
            + "\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
        stream.Write(Encoding.ASCII.GetBytes(head));
        stream.Write(bytes);
    }
}

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 3 || !int.TryParse(args[0], out int port) || !int.TryParse(args[1], out int state) || !int.TryParse(args[2], out int comment))
        {
            Console.Error.WriteLine("usage: ConfigServer PORT STATE COMMENT");
            return 2;
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("ConfigServer listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        ConfigServer.Serve(listener, state, comment);
        return 0;
    }
}

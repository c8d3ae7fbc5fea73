// Stand-in for Microsoft SQL Server (see README): a small TDS listener on 127.0.0.1 that Mono's
// System.Data.SqlClient talks to. Each database (the login's Initial Catalog) is a SQLite file
// <folder>/<name>.db; the T-SQL that the program sends is rewritten for SQLite (TSql.cs).
//   mono SqlServer.exe <port> [<folder> [<pid>]]   port 0 picks a free one; the first line printed
//                                                  is "listening on <port>". Given a pid, it ends
//                                                  when that process has ended.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: SqlServer.exe <port> [<folder for the database files> [<pid to outlive>]]");
                return 2;
            }
            string folder = Path.GetFullPath(args.Length > 1 ? args[1] : ".");
            Directory.CreateDirectory(folder);
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("listening on " + ((IPEndPoint)listener.LocalEndpoint).Port);
            Console.Out.Flush();

            if (args.Length > 2)
                new Thread(() => Outlive(int.Parse(args[2]))) { IsBackground = true }.Start();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(() => new TdsSession(client, folder).Run()) { IsBackground = true }.Start();
            }
        }

        static void Outlive(int pid)
        {
            try
            {
                Process owner = Process.GetProcessById(pid);
                while (!owner.WaitForExit(1000)) { }
            }
            catch (ArgumentException) { }
            Environment.Exit(0);
        }
    }
}

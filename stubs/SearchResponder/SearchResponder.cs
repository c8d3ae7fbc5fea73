// Stand-in for terminals on the LAN that answer SearchLinuxTerminal's UDP search: these machines have
// none. A program of its own; it listens on 127.0.0.1 (never a broadcast or another address) on the
// search port and, for each "X" it receives, each terminal it holds answers with its own record
// "X" + "mac/ip/x/sn".
//   mono SearchResponder.exe MAC/IP/SN [MAC/IP/SN ...]   one terminal per argument; the first line
//                                                       printed is "listening on 65535"; it answers
//                                                       until it is stopped.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

static class SearchResponder
{
    const int SearchPort = 65535;

    static int Main(string[] args)
    {
        string[][] terminals = Array.ConvertAll(args, a => a.Split('/'));
        if (args.Length < 1 || Array.Exists(terminals, t => t.Length != 3))
        {
            Console.Error.WriteLine("usage: SearchResponder.exe MAC/IP/SN [MAC/IP/SN ...]");
            return 2;
        }
        UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, SearchPort));
        Console.WriteLine("listening on " + SearchPort);
        Console.Out.Flush();
        while (true)
        {
            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
            byte[] request = udp.Receive(ref from);
            if (request.Length != 1 || request[0] != 'X')
                continue;
            foreach (string[] t in terminals)
            {
                byte[] reply = Encoding.ASCII.GetBytes("X" + t[0] + "/" + t[1] + "/x/" + t[2]);
                udp.Send(reply, reply.Length, from);
            }
        }
    }
}

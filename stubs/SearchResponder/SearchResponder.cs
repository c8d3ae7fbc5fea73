// Stand-in for terminals on the LAN that answer SearchLinuxTerminal's UDP search: these machines have
// none. It listens on 127.0.0.1 (never a broadcast or another address) on the search port and, for
// each "X" it receives, each terminal it holds answers with its own record "X" + "mac/ip/x/sn".
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class SearchResponder : IDisposable
{
    public const int SearchPort = 65535;

    public class Terminal
    {
        public string Mac;
        public string IPAddress;
        public string SerialNumber;
    }

    readonly UdpClient udp;
    readonly List<Terminal> terminals = new List<Terminal>();
    readonly Thread thread;

    public SearchResponder()
    {
        udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, SearchPort));
        thread = new Thread(Answer) { IsBackground = true };
        thread.Start();
    }

    public void Add(string mac, string ipAddress, string serialNumber)
    {
        lock (terminals)
            terminals.Add(new Terminal { Mac = mac, IPAddress = ipAddress, SerialNumber = serialNumber });
    }

    void Answer()
    {
        try
        {
            while (true)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] request = udp.Receive(ref from);
                if (request.Length != 1 || request[0] != 'X')
                    continue;
                lock (terminals)
                    foreach (Terminal t in terminals)
                    {
                        byte[] reply = Encoding.ASCII.GetBytes("X" + t.Mac + "/" + t.IPAddress + "/x/" + t.SerialNumber);
                        udp.Send(reply, reply.Length, from);
                    }
            }
        }
        catch (ObjectDisposedException)
        {
        }
        catch (SocketException)
        {
        }
    }

    public void Dispose()
    {
        udp.Close();
    }
}

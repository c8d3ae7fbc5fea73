/*
 * Finds devices by sending a one-byte ASCII X datagram over UDP to the given address on port 65535
 * and collecting the replies. Replies are read until a receive waits longer than one second or any
 * other exception occurs; the loop then pauses 500 ms and stops. Accepted replies become
 * ZKDeviceInfo objects, returned as a list of objects, with st_error set to Correct on every path
 * that returns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using OBMEVAN.MachinesManager;

public class SearchLinuxTerminal : ISearchTerminal
{
    static char[] split = new char[] { '/' };

    public List<object> SearchTerminal(out ST_ErrorCode st_error, string address)
    {
        IPEndPoint iep = new IPEndPoint(IPAddress.Parse(address), 65535);
        UdpClient udpc = new UdpClient();
        Byte[] dgram = Encoding.ASCII.GetBytes("X");
        udpc.Client.ReceiveTimeout = 1000;
        List<ZKDeviceInfo> ztd = new List<ZKDeviceInfo>();
        ZKDeviceInfo info = new ZKDeviceInfo();
        int number = 1;
        if (udpc.Send(dgram, dgram.Length, iep) > 0)
            while (true)
            {
                try
                {
                    Byte[] content = udpc.Receive(ref iep);
                    string data = Encoding.ASCII.GetString(content, 1, content.Length - 1);
                    string[] resault = data.Split(split);
                    info = new ZKDeviceInfo();
                    // Only replies whose first byte is X, W or G are kept; the bytes after it are
                    // split on '/'. Field 0 becomes Mac and field 1 IPAddress, and field 3 becomes
                    // SN when there are at least four fields. Example: X followed by m/i/t/s gives
                    // Mac m, IPAddress i and SN s.
                    if (content[0] == 'X' || content[0] == 'W' || content[0] == 'G')
                    {
                        if (resault.Length == 4)
                        {
                            info.Mac = resault[0];
                            info.IPAddress = resault[1];
                            info.SN = resault[3];
                        }
                        else if (resault.Length >= 5)
                        {
                            info.Mac = resault[0];
                            info.IPAddress = resault[1];
                            info.SN = resault[3];
                        }
                        else
                        {
                            info.Mac = resault[0];
                            info.IPAddress = resault[1];
                        }
                        // A reply reporting "(null)" as its MAC is dropped.
                        if (info.Mac != "(null)")
                        {
                            ztd.Add(info);
                        }
                    }
                    number++;
                }
                catch
                {
                    Thread.Sleep(500);
                    break;
                }
            }

        List<object> retObj = new List<object>();

        ztd.ForEach(ter => retObj.Add(ter));

        st_error = ST_ErrorCode.Correct;

        return retObj;
    }
}

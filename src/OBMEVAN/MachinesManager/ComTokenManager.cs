/*
 * Keeps one ComToken per COM port number in a static map shared by all callers, creating it on
 * first request. Lookup and insert run under a lock on the map, so concurrent callers for one port
 * get the same instance.
 */
using System.Collections.Generic;
using System.IO.Ports;



namespace OBMEVAN.MachinesManager
{
    public class ComTokenManager
    {
        protected static Dictionary<int, ComToken> dicComPort_Token = new Dictionary<int, ComToken>();

        public static ComToken GetComToken(int ComPort)
        {
            ComToken token;
            lock (dicComPort_Token)
            {
                if (dicComPort_Token.ContainsKey(ComPort))
                {
                    token = dicComPort_Token[ComPort];
                }
                else
                {
                    token = new ComToken(ComPort);
                    dicComPort_Token.Add(ComPort, token);
                }
            }
            return token;
        }
    }
}

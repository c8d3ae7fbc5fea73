/*
 * Pairs a COM port number with a serial number taken from a static counter that each construction
 * reads and then advances.
 */
using System;

namespace OBMEVAN.MachinesManager
{
    public class ComToken
    {
        #region Parameters
        protected static uint TokenCount = 0;

        private uint _SN;
        private int _ComPort;

        #endregion

        public ComToken(int Port)
        {
            _SN = TokenCount;
            _ComPort = Port;
            // Once UInt32.MaxValue has been handed out, the counter restarts at 0, so serial
            // numbers repeat after 2^32 tokens.
            if (UInt32.MaxValue == TokenCount)
            {
                TokenCount = 0;
            }
            else
            {
                TokenCount++;
            }
        }

        public int ComPort
        {
            get
            {
                return _ComPort;
            }
        }

        public uint TokenSN
        {
            get
            {
                return _SN;
            }
        }
    }
}

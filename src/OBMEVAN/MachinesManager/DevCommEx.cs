/*
 * Extends DevComm by keeping the Machines record given to its constructor.
 */
using System;
using OBMEVAN.Data.Model;

namespace OBMEVAN.MachinesManager
{
    public class DevCommEx:DevComm
    {
        IntPtr h = IntPtr.Zero;

        private Machines dev = new Machines();

        public DevCommEx(Machines device)
        {
            // Replaces the field's default Machines instance.
            dev = device;
        }

    }

}

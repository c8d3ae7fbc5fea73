/*
 * Checks the device-side tables on a fresh Access database: a machine is added, looked up by
 * address and updated, then reader properties, readers, auxiliaries, Wiegand formats and a DST
 * entry are stored and read back. The command table is filled with five commands for the machine,
 * then paged, updated and cleared by date. Later rows use gate.ID from the machine read back
 * first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;
using OBMEVAN.Framework;
using Xunit;

namespace OBMEVAN.Tests.Access
{
    [Collection("Start")]
    public class DeviceTests
    {
        [Fact]
        public void MachinesReadersAuxiliariesWiegandDstAndCommands()
        {
            PluginApplication app = AccessStart.Start();
            IMachines machines = app.Get<IMachines>();
            Assert.Equal(1, machines.Add(new Machines { MachineAlias = "Gate", ipaddress = "127.0.0.1", IP = "127.0.0.1", Port = 4370, Enabled = true, DevSDKType = SDKType.StandaloneSDK, deviceOption = new byte[] { 1 }, IsExtend = 1 }));
            Assert.True(machines.ExistsIP("127.0.0.1", 4370));
            // The extra where clause excludes the only machine, so the same address and port no
            // longer match.
            Assert.False(machines.ExistsIP("127.0.0.1", 4370, "MachineAlias<>'Gate'"));
            Machines gate = machines.DataConvert(machines.GetList("MachineAlias='Gate'").Tables[0].Rows[0]);
            Assert.Equal(SDKType.StandaloneSDK, gate.DevSDKType);
            Assert.True(gate.Enabled);
            gate.Port = 4371;
            gate.WirelessAddr = "127.0.0.2";
            Assert.True(machines.Update(gate));
            Assert.Equal(4371, machines.GetModel(gate.ID).Port);
            // The lookup is expected to match the new wireless address even though the port given,
            // 1, differs from the stored 4371.
            Assert.True(machines.ExistsIP("127.0.0.2", 1));

            IReaderProperty readerProps = app.Get<IReaderProperty>();
            // The caller supplies Id from GetMaxId instead of leaving it unset.
            Assert.Equal(1, readerProps.Add(new ReaderProperty { Id = readerProps.GetMaxId(), DevID = gate.ID, DoorId = 2, InOut = 1 }));
            // doorName is built from the machine alias and the DoorId: Gate and 2 give Gate_2.
            Assert.Equal("Gate_2", readerProps.GetList("").Tables[0].Rows[0]["doorName"]);

            IAccReader readers = app.Get<IAccReader>();
            Assert.Equal(2, readers.Add(new List<AccReader> { new AccReader { DoorId = 3, ReaderNo = 1, ReaderName = "in" }, new AccReader { DoorId = 3, ReaderNo = 2, ReaderName = "out" } }));
            // The filter uses the column name reader_no, not the property name ReaderNo.
            Assert.Equal("out", readers.DataConvert(readers.GetList("reader_no=2").Tables[0].Rows[0]).ReaderName);
            IAccAuxiliary auxiliaries = app.Get<IAccAuxiliary>();
            Assert.Equal(1, auxiliaries.Add(new List<AccAuxiliary> { new AccAuxiliary { DeviceId = gate.ID, AuxNo = 1, AuxName = "alarm" } }));
            Assert.Equal("alarm", auxiliaries.DataConvert(auxiliaries.GetList("device_id=" + gate.ID).Tables[0].Rows[0]).AuxName);

            IAccWiegandfmt wiegand = app.Get<IAccWiegandfmt>();
            Assert.Equal(1, wiegand.Add(new AccWiegandfmt { wiegand_name = "W26", wiegand_count = 26 }));
            Assert.True(wiegand.Exists("W26"));
            ISTD_WiegandFmt stdWiegand = app.Get<ISTD_WiegandFmt>();
            Assert.Equal(1, stdWiegand.Add(new STD_WiegandFmt { DoorId = 2, OutWiegandFmt = "26", InBitCount = 34 }));
            Assert.True(stdWiegand.ExistsDoorId(2));
            Assert.Equal(34, stdWiegand.DataConvert(stdWiegand.GetList("DoorId=2").Tables[0].Rows[0]).InBitCount);
            IIClockDsTime dst = app.Get<IIClockDsTime>();
            // start_time is a plain string and must come back unchanged.
            Assert.Equal(1, dst.Add(new IClockDsTime { dst_name = "summer", mode = 1, start_time = "3-5-2" }));
            Assert.Equal("3-5-2", dst.DataConvert(dst.GetList("dst_name='summer'").Tables[0].Rows[0]).start_time);

            IDevCmds cmds = app.Get<IDevCmds>();
            List<DevCmds> list = new List<DevCmds>();
            for (int i = 0; i < 5; i++)
                list.Add(new DevCmds { SN_id = gate.ID, CmdContent = "cmd" + i, status = 1, CmdCommitTime = DateTime.Now.AddMonths(i < 2 ? -2 : 0) });
            Assert.Equal(5, cmds.Add(list));
            // Page 2 of size 2 over the five commands in oldest-first order holds cmd2 and cmd3.
            DataTable page = cmds.GetList_ByPage(2, 2, "SN_id=" + gate.ID).Tables[0];
            Assert.Equal(new object[] { "cmd2", "cmd3" }, new[] { page.Rows[0]["CmdContent"], page.Rows[1]["CmdContent"] });
            DevCmds answered = cmds.DataConvert(page.Rows[1]);
            answered.CmdReturn = 7;
            // Update takes a list; CmdReturn 7 on the second row of the page is then read back by
            // id.
            Assert.True(cmds.Update(new List<DevCmds> { answered }));
            Assert.Equal(7, cmds.GetModel(answered.id).CmdReturn);
            cmds.Clear();
            // Clear is expected to remove the two older commands and keep the three recent ones.
            Assert.Equal(3, cmds.GetRecordsCount(""));
        }
    }
}

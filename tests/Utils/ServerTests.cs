/*
 * Checks the utility helpers through their public calls, one test per area. The registry test runs
 * a key through create, read, modify and delete in that order. The XML test writes an object to a
 * temp file and reads it back. The last test covers the IP check, hex conversion and the device
 * time encoding.
 */
using System;
using System.IO;
using OBMEVAN.Utils;
using Xunit;

namespace OBMEVAN.Tests.Utils
{
    public class DeviceSetting
    {
        public string Name;
        public int Port;
    }

    /// <summary>
    /// xUnit runs tests that share a collection name one after another, so these never overlap with
    /// the table tests.
    /// </summary>
    [Collection("Utils")]
    public class ServerTests
    {
        [Fact]
        public void RegistryKeyIsCreatedReadModifiedAndDeleted()
        {
            EditRegistryServer registry = new EditRegistryServer();
            // A random subkey name gives each run a fresh key under a fixed parent, and the key is
            // later deleted by parent and name.
            string parent = @"SOFTWARE\OBMEVANTests", sub = Path.GetRandomFileName(), where = parent + "\\" + sub;
            Assert.True(registry.CreateKey(where, "Port", "4370"));
            Assert.Equal("4370", registry.GetKeyValue(where, "Port", "none"));
            Assert.True(registry.ModifyKey(where, "Port", "4371"));
            Assert.Equal("4371", registry.GetKeyValue(where, "Port", "none"));
            Assert.True(registry.DelKey(parent, sub));
            // Once the key is gone, GetKeyValue falls back to the supplied default.
            Assert.Equal("none", registry.GetKeyValue(where, "Port", "none"));
            // Modify never creates the key; deleting it twice fails.
            Assert.False(registry.ModifyKey(where, "Port", "1"));
            Assert.False(registry.DelKey(parent, sub));
        }

        [Fact]
        public void XmlSerializerServerRoundTripsThroughAFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            // The constructor takes the path, the type and the object; Serialize writes that
            // object, and the parameterless Deserialize reads the same file back.
            XmlSerializerServer server = new XmlSerializerServer(file, typeof(DeviceSetting), new DeviceSetting { Name = "Door 1", Port = 4370 });
            Assert.True(server.Serialize());
            DeviceSetting back = (DeviceSetting)server.Deserialize();
            Assert.Equal("Door 1", back.Name);
            Assert.Equal(4370, back.Port);
            // A missing file gives null rather than an exception.
            Assert.Null(new XmlSerializerServer().Deserialize(file + ".missing", typeof(DeviceSetting)));
        }

        [Fact]
        public void IpCheckHexAndDeviceTime()
        {
            Assert.True(RegexServer.IsIPAddress("127.0.0.1"));
            Assert.False(RegexServer.IsIPAddress("127.0.0"));
            Assert.False(RegexServer.IsIPAddress("a.b.c.d.e.f"));

            // Each byte becomes two uppercase hex digits, so 0x0C is padded to "0C".
            Assert.Equal("AB0C7F", HexHelper.Bytes2HexString(new byte[] { 0xAB, 0x0C, 0x7F }));
            // Spaces are skipped and an odd trailing digit becomes its own byte: "ABC" gives AB,
            // then C as 0x0C.
            Assert.Equal(new byte[] { 0xAB, 0x0C }, HexHelper.HexString2Bytes("A B C"));
            Assert.Equal(new byte[] { 3, 2, 1 }, HexHelper.ReverseBytes(new byte[] { 1, 2, 3 }));

            DateTime t = new DateTime(2020, 3, 5, 10, 20, 30);
            // ((((20*12+2)*31+4)*24+10)*60+20)*60+30 = 648555630, with months and days counted
            // from zero.
            Assert.Equal(648555630, ZKTimeConverter.EncodePullSDKAttZKTime(t));
            Assert.Equal(t, ZKTimeConverter.DecodePullSDKAttZKTime(648555630));
            // February 30th does not exist.
            uint feb30 = (uint)((((20 * 12 + 1) * 31 + 29) * 24) * 3600);
            // An impossible date decodes to the fixed value 1970-01-01 01:01:01 instead of
            // throwing.
            Assert.Equal(new DateTime(1970, 1, 1, 1, 1, 1), ZKTimeConverter.DecodePullSDKAttZKTime(feb30));
        }
    }
}

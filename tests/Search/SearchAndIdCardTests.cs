/*
 * Runs terminal search over loopback against a responder process, checking results while it
 * answers and after it is killed. The ID card reader is configured through TERMB_ environment
 * variables and reads a card file built here from fixed-size UTF-16 fields plus a bitmap. The
 * reader is checked for a failed read without a card, a full read with photo, and Close. Files it
 * leaves in the program folder are deleted afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using OBMEVAN.MachinesManager;
using Xunit;

namespace OBMEVAN.Tests.Search
{
    public class SearchAndIdCardTests
    {
        [Fact]
        public void SearchFindsEachTerminalThatAnswersOnLoopback()
        {
            ST_ErrorCode code;
            // The terminals: the stand-in program (stubs/SearchResponder), copied beside the tests.
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SearchResponder.exe");
            // Each argument is mac/ip/serial; the third has a (null) MAC and is expected to be
            // missing from the results.
            Process responder = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 00:17:61:10:00:01/127.0.0.1/SN0001 00:17:61:10:00:02/127.0.0.1/SN0002 (null)/127.0.0.1/SN0003")
            { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                // Waiting for this line keeps the search from being sent before the responder
                // listens on port 65535.
                Assert.Equal("listening on 65535", responder.StandardOutput.ReadLine());
                List<ZKDeviceInfo> found = new SearchLinuxTerminal().SearchTerminal(out code, "127.0.0.1").Cast<ZKDeviceInfo>().ToList();
                Assert.Equal(ST_ErrorCode.Correct, code);
                Assert.Equal(new[] { "SN0001", "SN0002" }, found.Select(f => f.SN).OrderBy(s => s));
                Assert.Equal("00:17:61:10:00:02", found.Single(f => f.SN == "SN0002").Mac);
                Assert.All(found, f => Assert.Equal("127.0.0.1", f.IPAddress));
            }
            finally
            {
                // Killed in finally, so a failed assert leaves no process behind.
                responder.Kill();
                responder.WaitForExit();
            }
            // With nothing answering, the search returns an empty list.
            Assert.Empty(new SearchLinuxTerminal().SearchTerminal(out code, "127.0.0.1"));
        }

        /// <summary>
        /// Puts UTF-16 text at the start of a zero-filled field of the given byte size. "1" fills
        /// its 2 bytes exactly and the 18-digit ID fills all 36; longer text makes CopyTo throw.
        /// </summary>
        static byte[] Field(string text, int size)
        {
            byte[] field = new byte[size];
            Encoding.Unicode.GetBytes(text).CopyTo(field, 0);
            return field;
        }

        [Fact]
        public void ReadsTheCardOnTheReaderWithItsPhoto()
        {
            string card = Path.GetTempFileName();
            MemoryStream record = new MemoryStream();
            // Ten fields of 30+2+4+16+70+36+30+16+16+36 = 256 bytes, followed directly by the
            // bitmap.
            foreach (byte[] field in new[] { Field("张三", 30), Field("1", 2), Field("01", 4), Field("19800101", 16),
                Field("北京市", 70), Field("110101198001010011", 36), Field("北京市公安局", 30), Field("20200101", 16),
                Field("20400101", 16), new byte[36] })
                record.Write(field, 0, field.Length);
            using (Bitmap photo = new Bitmap(4, 5))
                photo.Save(record, System.Drawing.Imaging.ImageFormat.Bmp);
            File.WriteAllBytes(card, record.ToArray());
            Environment.SetEnvironmentVariable("TERMB_SAMID", "05.01-20261213-0001");

            // The reader writes its files where IDReader reads them: the folder of the program (here the test host).
            Environment.SetEnvironmentVariable("TERMB_FOLDER", System.Windows.Forms.Application.StartupPath);
            IDReader reader = new IDReader();
            IDCardInfo info;
            Image img;
            try
            {
                Assert.True(reader.Open() > 0);
                string samid;
                Assert.Equal(1, reader.GetSAMId(out samid));
                Assert.Equal("05.01-20261213-0001", samid);

                Environment.SetEnvironmentVariable("TERMB_CARD", null);
                // With TERMB_CARD unset there is no card, so the read fails and yields no image.
                Assert.Equal((int)IDReader.IDReaderError.FailedOrReadCardError, reader.ReadIDInfo(1, out info, out img));
                Assert.Null(img);

                Environment.SetEnvironmentVariable("TERMB_CARD", card);
                // The record holds the code 01 in its nation field, and MinZu is checked for a
                // name rather than that code.
                Assert.Equal(1, reader.ReadIDInfo(1, out info, out img));
                Assert.StartsWith("张三", info.Name);
                Assert.StartsWith("汉", info.MinZu);
                Assert.StartsWith("110101198001010011", info.IDNumber);
                // The appended bitmap comes back as the photo, keeping its 4×5 size.
                Assert.Equal(new Size(4, 5), img.Size);
                Assert.Equal(1, reader.Close());
                Assert.False(reader.IsConnected);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TERMB_CARD", null);
                File.Delete(card);
                // The reader leaves these three files in the program folder; they are removed even
                // after a failure.
                foreach (string name in new[] { "wz.txt", "xp.wlt", "zp.bmp" })
                    File.Delete(Path.Combine(System.Windows.Forms.Application.StartupPath, name));
            }
        }
    }
}

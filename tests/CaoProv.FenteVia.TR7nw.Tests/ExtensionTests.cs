/*
 * Checks the per-logger extension end to end. A Logger fixture connects a controller with its HTTP
 * server, and the tests post setting blocks and XML documents as a logger would, then read them
 * back through extension variables. Extension variables read null until data arrives and then
 * return typed values. Settings written to extension variables are queued and sent back in the
 * reply to the logger's next T=2 post. A last test checks that a denied address gets an empty
 * reply, is not recorded and raises no message.
 */
using System;
using System.Linq;
using System.Text;
using Xunit;

namespace CaoProv.FenteVia.TR7nw.Tests
{
    public class ExtensionTests
    {
        /// <summary>
        /// Warning document for serial 52123456: channel 1 reads 31.2 against an upper limit of
        /// 30.0, and there is no channel 2, so the channel 2 warning variable is expected to stay
        /// null.
        /// </summary>
        const string AlertXml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n"
            + "<file format=\"warning\" version=\"1.0\" name=\"alert\" author=\"TandD\">"
            + "<prms><created_time>1765375200</created_time><time_diff>540</time_diff><std_bias>0</std_bias><dst_bias>60</dst_bias></prms>"
            + "<device serial=\"52123456\" model=\"TR-72nw\" name=\"Room\"><ch num=\"1\" state=\"1\"><name>Temp</name>"
            + "<unix_time>1765375100</unix_time><id>3</id><value>31.2</value><unit>C</unit>"
            + "<upper_limit>30.0</upper_limit><lower_limit>0.0</lower_limit></ch></device></file>";

        /// <summary>
        /// A setting values block (0x257 bytes) at SettingValueDataModel's offsets.
        /// </summary>
        static byte[] SettingValues()
        {
            // The full block is 0x257 bytes; the test later posts only its first 0x100 bytes to
            // show that a short block is refused.
            var block = new byte[0x257];
            // Multi-byte fields are written with BitConverter, so they are in the host's byte
            // order, and each is expected back as a value of the same type.
            BitConverter.GetBytes((ushort)600).CopyTo(block, 0x00);
            BitConverter.GetBytes(0x52123456u).CopyTo(block, 0x02);
            block[0x40] = 0x05;
            BitConverter.GetBytes((ushort)1300).CopyTo(block, 0x42);
            Encoding.ASCII.GetBytes("Room").CopyTo(block, 0xC0);
            // The group name is stored as Shift_JIS bytes, and @GET_GROUP_NAME is expected to
            // decode it back to the same text.
            Encoding.GetEncoding("shift_jis").GetBytes("温室").CopyTo(block, 0xD0);
            // Six MAC address bytes at 0x134, expected back unchanged from @MAC_ADDRESS.
            new byte[] { 0, 0x1b, 0x2c, 3, 4, 5 }.CopyTo(block, 0x134);
            BitConverter.GetBytes((short)540).CopyTo(block, 0x160);
            block[0x162] = 1;
            return block;
        }

        [Fact]
        public void AnExtensionReadsWhatItsLoggerUploaded()
        {
            using (var logger = new Logger())
            {
                // The extension is named by the address the test's posts come from, and reads the
                // data uploaded from that address.
                var extension = logger.Controller.AddExtension("127.0.0.1", "");
                Func<string, object> get = name => extension.AddVariable(name, "").Value;
                // Before any upload, variables read null rather than throwing.
                Assert.Null(get("@CURRENT_DATA_CH1_VALUE"));
                Assert.Null(get("@WARNING_CREATED_TIME"));

                logger.Post("T=4,S=52123456", SettingValues());
                // a truncated block is refused and leaves the uploaded settings as they were
                Assert.Empty(logger.Post("T=4,S=52123456", SettingValues().Take(0x100).ToArray()));
                logger.PostText("T=3,S=52123456", ProviderTests.CurrentXml);
                logger.PostText("T=5,S=52123456", AlertXml);

                Assert.Equal(0x52123456u, get("@SERIAL_NO"));
                Assert.Equal(new byte[] { 0, 0x1b, 0x2c, 3, 4, 5 }, get("@MAC_ADDRESS"));
                Assert.Equal((ushort)600, get("@GET_RECORD_SPAN"));
                // The lower-case name shows that variable names are matched without regard to
                // case.
                Assert.Equal((short)540, get("@get_time_diff"));
                Assert.Equal(true, get("@GET_SUMMER_TIME_FLG"));
                Assert.Equal(true, get("@GET_CH2_LOW_ENABLE"));
                Assert.Equal(false, get("@GET_CH1_HIGHT_ENABLE"));
                Assert.Equal(30f, get("@GET_CH1_UPPER_LIMIT_VALUE"));
                // StartsWith is used because the name fields are fixed width, so the returned
                // string may keep its padding.
                Assert.StartsWith("Room", (string)get("@GET_DEVICE_NAME"));
                Assert.StartsWith("温室", (string)get("@GET_GROUP_NAME"));

                Assert.Equal("52123456", get("@CURRENT_DATA_SERIAL"));
                Assert.Equal("Lab", get("@CURRENT_DATA_GROUP_NAME"));
                Assert.Equal("JST", get("@CURRENT_DATA_TIME_ZONE"));
                Assert.Equal("4", get("@CURRENT_DATA_REMORT_RSSI"));
                // Current data comes back as strings, except a channel value, which is a decimal.
                Assert.Equal(23.5m, get("@CURRENT_DATA_CH1_VALUE"));
                Assert.Equal("%", get("@CURRENT_DATA_CH2_UNIT"));

                Assert.Equal(1765375200, get("@WARNING_CREATED_TIME"));
                Assert.Equal("TR-72nw", get("@WARNING_DEVICE_MODELNUM"));
                Assert.Equal("31.2", get("@WARNING_CH1_VALUE"));
                Assert.Null(get("@WARNING_CH2_VALUE"));
                // @CLIENT_IP belongs to the controller, so adding it to an extension throws.
                Assert.Throws<ArgumentException>(() => get("@CLIENT_IP"));
            }
        }

        [Fact]
        public void QueuedSettingsGoToTheLoggerAtItsNextCommandCall()
        {
            using (var logger = new Logger())
            {
                var extension = logger.Controller.AddExtension("127.0.0.1", "");
                var deviceName = extension.AddVariable("@SET_DEVICE_NAME", "");
                var flag = extension.AddVariable("@FLG_VALUE", "");
                // Both writes are only queued; nothing reaches the logger until it next posts T=2.
                deviceName.Value = "Room2";
                flag.Value = "1";
                Assert.Equal("Room2", deviceName.Value);

                // Expected command: a four-byte header, then the name padded to 64 bytes. "Room2"
                // is 5 bytes plus 59 zeros, which matches the 64 in the header.
                var command = new byte[] { 86, 0, 64, 0 }.Concat(Encoding.ASCII.GetBytes("Room2")).Concat(new byte[59]).ToList();
                // The checksum is the sum of every command byte, appended low byte first. Here
                // 86+64 plus the bytes of "Room2" (82+111+111+109+50) gives 613, which is 0x265,
                // so 0x65 is sent and then 0x02.
                int checkSum = command.Sum(item => item);
                var expected = Encoding.ASCII.GetBytes("R=2,1\r\n").Concat(new byte[] { 1, 0 }).Concat(command)
                    .Concat(new[] { (byte)(checkSum & 0xff), (byte)(checkSum >> 8) });
                Assert.Equal(expected, logger.Post("T=2,S=52123456"));
                // Once the queued command has been delivered, the flag reads 0.
                Assert.Equal(0, flag.Value);
                // With nothing left queued, the next T=2 reply is just "R=2,0".
                Assert.Equal("R=2,0\r\n", logger.PostText("T=2,S=52123456"));
            }
        }

        [Fact]
        public void ADeniedAddressGetsNoAnswerAndIsNotStored()
        {
            using (var logger = new Logger())
            {
                // The deny list is set before any post, so the very first request comes from a
                // denied address.
                logger.Controller.AddVariable("@DENY_IP", "").Value = "127.0.0.1";
                Assert.Empty(logger.Post("T=1,S=52123456"));
                Assert.Null(logger.Get("@CLIENT_IP"));
                // No OnMessage event is raised for the refused request.
                Assert.Empty(logger.Messages);
            }
        }
    }
}

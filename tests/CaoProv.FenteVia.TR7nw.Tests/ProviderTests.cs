/*
 * Tests the controller itself. They cover install and uninstall of the ProgID, Connect option
 * checks, starting and stopping the server through Execute, replies to sync, unknown and
 * current-data posts, and the client and deny-list variables. They also check OnMessage reporting
 * and the variable name lists of a controller, an extension and a robot. Each test uses its own
 * Logger, so each has its own server port.
 */
using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using CaoProv.FenteVia.TR7nw;
using ORiN2.ManagedCaoProvBase;
using Xunit;

namespace CaoProv.FenteVia.TR7nw.Tests
{
    public class ProviderTests
    {
        /// <summary>
        /// Current-data document shared with ExtensionTests: group "Lab", time zone JST, RSSI 4,
        /// channel 1 at 23.5 C and channel 2 at 45.0 %.
        /// </summary>
        public const string CurrentXml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n"
            + "<file format=\"current\" version=\"1.26\" name=\"TR-72nw_52123456\">"
            + "<base><serial>52123456</serial><model>TR-72nw</model><name>Room</name><time_diff>540</time_diff>"
            + "<std_bias>0</std_bias><dst_bias>60</dst_bias><time_zone>JST</time_zone></base>"
            + "<group><num>1</num><name>Lab</name><remote><serial>52123456</serial><model>TR-72nw</model>"
            + "<num>1</num><name>Room</name><rssi>4</rssi>"
            + "<ch><num>1</num><scale_expr>x</scale_expr><name>Temp</name><current><unix_time>1765375200</unix_time>"
            + "<time_str>2025-12-10 14:00:00</time_str><value valid=\"true\">23.5</value><unit>C</unit><batt>5</batt></current></ch>"
            + "<ch><num>2</num><name>Humid</name><current><unix_time>1765375200</unix_time>"
            + "<value valid=\"true\">45.0</value><unit>%</unit><batt>5</batt></current></ch>"
            + "</remote></group></file>";

        [Fact]
        public void InstallRegistersTheProgIdAndUninstallRemovesIt()
        {
            var installer = new ProviderInstaller();
            // Commit registers the provider so that CreateProvider can find it by its ProgID;
            // Uninstall removes it again.
            installer.Commit(new Hashtable());
            Assert.IsType<CaoManagedProvController>(CaoManagedProvControllerBase.CreateProvider("CaoProv.FenteVia.TR7nw"));
            installer.Uninstall(new Hashtable());
            Assert.Throws<ArgumentException>(() => CaoManagedProvControllerBase.CreateProvider("CaoProv.FenteVia.TR7nw"));
        }

        [Fact]
        public void ConnectNeedsDestUriAndDisconnectStopsTheServer()
        {
            // Connect without DEST_URI throws.
            Assert.Throws<ArgumentException>(() => new CaoManagedProvController().Connect("tr7", "TYPE=1"));
            // ON_MESSAGE=false turns events off, so Messages is expected to stay empty after a
            // served request.
            var logger = new Logger(",TYPE=2,ON_MESSAGE=false");
            Assert.StartsWith("R=1,", logger.PostText("T=1,S=1"));
            Assert.Empty(logger.Messages);
            logger.Dispose();
            // After Dispose the server no longer answers.
            Assert.Throws<WebException>(() => logger.PostText("T=1,S=1"));
        }

        [Fact]
        public void ExecuteStartsStopsAndRestartsTheServer()
        {
            using (var logger = new Logger())
            {
                var controller = logger.Controller;
                // START on a running server returns false. Command names are matched without
                // regard to case ("stop"), and RESTART and START with extra arguments return true.
                Assert.Equal(false, controller.Execute("START", new object[] { logger.Uri }));
                Assert.Equal(true, controller.Execute("stop", null));
                Assert.Throws<WebException>(() => logger.PostText("T=1,S=1"));
                Assert.Equal(true, controller.Execute("RESTART", null));
                Assert.StartsWith("R=1,", logger.PostText("T=1,S=1"));
                controller.Execute("STOP", null);
                Assert.Equal(true, controller.Execute("START", new object[] { logger.Uri, "true", "1" }));
                Assert.StartsWith("R=1,", logger.PostText("T=1,S=1"));
                // An unknown Execute command throws NotImplementedException.
                Assert.Throws<NotImplementedException>(() => controller.Execute("PAUSE", null));
            }
        }

        [Fact]
        public void ServesSyncUnknownCommandsCurrentDataAndClosesOtherRequests()
        {
            using (var logger = new Logger())
            {
                byte[] sync = logger.Post("T=1,S=52123456");
                // The sync reply is "R=1,2" CRLF (7 bytes) followed by a 4-byte unsigned Unix time
                // at offset 7, checked to be within 60 seconds of now.
                Assert.Equal("R=1,2\r\n", Encoding.ASCII.GetString(sync, 0, 7));
                double now = (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
                Assert.InRange(BitConverter.ToUInt32(sync, 7), now - 60, now + 60);
                // An unknown command number is answered with "R=0,0".
                Assert.Equal("R=0,0\r\n", logger.PostText("T=9,S=52123456"));
                Assert.Equal("R=3,0\r\n", logger.PostText("T=3,S=52123456", CurrentXml));
                // A plain GET, which is not a logger post, gets an empty body.
                Assert.Empty(new WebClient().DownloadData(logger.Uri));
            }
        }

        [Fact]
        public void ControllerVariablesListClientsAndTheDenyList()
        {
            using (var logger = new Logger())
            {
                // No client is listed before the first request.
                Assert.Null(logger.Get("@CLIENT_IP"));
                logger.PostText("T=1,S=1");
                // After one post, the client list holds the posting address, read here through a
                // lower-case name.
                Assert.Equal(new[] { "127.0.0.1" }, logger.Get("@client_ip"));
                var deny = logger.Controller.AddVariable("@DENY_IP", "");
                deny.Value = "192.0.2.1";
                // Writing to @DENY_IP appends rather than replaces: one string and then a two-item
                // array give three entries.
                deny.Value = new object[] { "192.0.2.2", "192.0.2.3" };
                Assert.Equal(new[] { "192.0.2.1", "192.0.2.2", "192.0.2.3" }, deny.Value);
                // Extension variable names cannot be added on the controller.
                Assert.Throws<ArgumentException>(() => logger.Controller.AddVariable("@SERIAL_NO", ""));
            }
        }

        [Fact]
        public void OnMessageReportsEachServedRequestAndErrors()
        {
            using (var logger = new Logger())
            {
                logger.PostText("T=1,S=1");
                logger.PostText("T=x,S=1");
                // Messages arrive asynchronously, so the test waits up to 5000 ms for both of
                // them.
                Assert.True(SpinWait.SpinUntil(() => logger.Messages.Count == 2, 5000));
                // A served request reports its command number, and the malformed command "x"
                // reports -1.
                Assert.Equal(new[] { 1, -1 }, logger.Messages.Select(message => message.Number));
                Assert.Equal("IP:127.0.0.1,Command:1 finish.", logger.Messages[0].Value);
            }
        }

        [Fact]
        public void VariableNamesOfTheControllerAnExtensionAndARobot()
        {
            using (var logger = new Logger())
            {
                // The controller has exactly two variables, while an extension has 118 that
                // exclude the controller's ones, and a robot has none.
                Assert.Equal(new[] { "@CLIENT_IP", "@DENY_IP" }, logger.Controller.get_VariableNames(""));
                var names = (string[])logger.Controller.AddExtension("127.0.0.1", "").get_VariableNames("");
                Assert.Equal(118, names.Length);
                Assert.Contains("@FLG_VALUE", names);
                Assert.DoesNotContain("@CLIENT_IP", names);
                Assert.Empty((string[])logger.Controller.AddRobot("arm", "").get_VariableNames(""));
            }
        }
    }
}

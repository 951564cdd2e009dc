using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace ZallaZa.Tests
{
    public class StartTests
    {
        /// <summary>The printer's start with options fills the fields and tops the histories.</summary>
        [Fact]
        public void StartWithFaxAndOptions()
        {
            Ui.Install();
            Ui.SetUser();
            Ui.SetValue("DialedNums", new[] { "089 1234", "0911-4711" });
            string fax = Ui.TempFax();

            string output = Ui.Probe("Start", fax, out int exitCode, "/N:0911-4711", "/H:Neue Kopfzeile", "/I:+49 911 4711", "/R:5", "/D:20261224", "/T:1530");

            Assert.Contains("Title=TE SendFax v1.0.0.0 - Fax_Test\n", output);
            Assert.Contains("cbNumber=0911-4711\n", output);
            Assert.Contains("Destination=0911-4711|089 1234\n", output);
            Assert.Contains("cbHeadline=Neue Kopfzeile\n", output);
            Assert.Contains("Headline=Neue Kopfzeile|Kanzlei Test\n", output);
            Assert.Contains("StationID=+49 911 4711\n", output);
            Assert.Contains("nudRetries=5\n", output);
            Assert.Contains("dtDate=20261224\n", output);
            Assert.Contains("dtTime=1530\n", output);
            Assert.DoesNotContain("MESSAGE=", output);
        }

        /// <summary>The histories: newest first, an option already there moves to the top, at most 10.</summary>
        [Fact]
        public void HistoryKeepsTheTenNewestFirst()
        {
            Ui.Install();
            Ui.SetUser();
            string[] numbers = Enumerable.Range(1, 10).Select(i => "0911-" + i).ToArray();
            Ui.SetValue("DialedNums", numbers);
            Ui.SetValue("Headlines", new[] { "Kopf A", "Kopf B" });

            string output = Ui.Probe("Start", Ui.TempFax(), out int exitCode, "/N:0911-99", "/H:Kopf B");

            Assert.Contains("Destination=0911-99|" + string.Join("|", numbers.Take(9)) + "\n", output);
            Assert.Contains("Headline=Kopf B|Kopf A\n", output);
        }

        [Fact]
        public void StartWithoutFaxSaysSoAndExits()
        {
            Ui.Install();
            Ui.SetUser();
            // only options, no fax file on the command line
            string output = Ui.Run(Path.GetTempPath(), new Dictionary<string, string> { { "ZALLAZA_PROBE", "Start" } }, out int exitCode, "mono", Ui.TestExe, "/N:0911-4711");

            Assert.Contains("MESSAGE=Es wurde kein Fax-Dokument übergeben!", output);
            Assert.DoesNotContain("Title=", output);
            Assert.Equal(0, exitCode);
        }

        /// <summary>The help file that "Hilfe" and F1 open: the compiled ZallaZa.chm beside ZallaZa.exe.</summary>
        [Fact]
        public void HelpFileLiesBesideZallaZa()
        {
            Ui.Install();
            Ui.SetUser();
            FormMain form = new FormMain();
            // the form names it by the directory of the CodeBase URI: "file:/…/ZallaZa.chm" under Mono
            string help = Ui.Get<HelpProvider>(form, "helpProvider1").HelpNamespace;

            Assert.Equal("ITSF", Encoding.ASCII.GetString(File.ReadAllBytes(help.Substring("file:".Length)), 0, 4));
        }
    }
}

/*
 * Checks port discovery against fake serial ports: socat links ./COM2 and ./COM5 to
 * pseudo-terminals, and checkComPorts must list just those.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using netConfig;
using Xunit;

namespace Tests
{
    public class PortTests
    {
        //a socat pseudo-terminal pair linked as ./name, opened through stubs/serial-ports' LD_PRELOAD
        static Process Socat(string name)
        {
            Process p = Process.Start("socat", string.Format("pty,link={0},raw pty,link={0}.peer,raw", name));
            // socat makes the link a moment after it starts, so wait up to 5 seconds for it.
            SpinWait.SpinUntil(() => File.Exists(name), 5000);
            return p;
        }

        [Fact]
        public void FindsEachPortThatOpens()
        {
            Process[] socats = { Socat("COM2"), Socat("COM5") };
            ComboBox box = new ComboBox();
            try
            {
                Assert.Equal(2, basic.checkComPorts(box));
            }
            finally
            {
                // The links are removed even on failure, so that later tests, such as the next
                // one, find no port.
                foreach (Process p in socats)
                    p.Kill();
                foreach (string name in new[] { "COM2", "COM2.peer", "COM5", "COM5.peer" })
                    File.Delete(name);
            }
            // The box was filled before cleanup, so its items can still be checked here, with the
            // first port selected.
            Assert.Equal(new object[] { "COM2", "COM5" }, box.Items.Cast<object>());
            Assert.Equal(0, box.SelectedIndex);
        }

        [Fact]
        public void FindsNoPortWhereNoneOpens()
        {
            ComboBox box = new ComboBox();

            Assert.Equal(0, basic.checkComPorts(box));
            Assert.Empty(box.Items);
        }
    }
}

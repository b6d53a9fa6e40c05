using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The forms share one event loop and the stand-in's module state: one test at a time, each on a slot of its own.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LANNOTRA
{
    static class Dialog
    {
        public static CIO Slot(string ID, short slot, int diCh, int doCh, string diWiring = null)
        {
            // The file slot<n>.di is written in the working directory and stays there. Without
            // diWiring, any earlier file for that slot is left as it is. Tests that pass "A5" then
            // expect the DI value 0xA5.
            if (diWiring != null) File.WriteAllText("slot" + slot + ".di", diWiring);
            CIO io = new CIO();
            io.module.ID = ID;
            io.slotLocate = slot;
            io.module.diCh = diCh;
            io.module.doCh = doCh;
            return io;
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            // searchAllChildren is true, so controls inside tab pages and group boxes are found
            // too. If no control has that name, [0] throws IndexOutOfRangeException; a control of
            // another type makes the cast throw.
            return (T)form.Controls.Find(name, true)[0];
        }

        // A user's click: raises the control's Click event, which the form wires to its handler.
        public static void Click(Form form, string name)
        {
            // OnClick is protected, so reflection is the only way to call it. An exception from
            // the form's handler comes back wrapped in a TargetInvocationException.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Find<Control>(form, name), new object[] { EventArgs.Empty });
        }

        // One pass of frm9KDO's monitor loop, which only its Activated event runs.
        public static void Monitor(Form form, string step)
        {
            // The name must match exactly one non-public instance method with no parameters: a
            // missing name gives null and then a NullReferenceException, and an overloaded name
            // gives AmbiguousMatchException.
            form.GetType().GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
        }

        public static void PumpUntil(Func<bool> done)
        {
            // This waits at most five seconds. When time runs out it returns without failing, so
            // the assertion that follows reports the wrong value.
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < end)
            {
                // DoEvents runs pending messages and timer ticks on this thread, so the form's own
                // refresh can update the labels.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }

    public class PluginTests
    {
        [Fact]
        public void ExecuteOpensTheDialogOfTheModulesFamily()
        {
            Form opened = null;
            string title = null, tabs = null;
            // This is a WinForms timer, so its Tick runs only inside a message loop. Here that is
            // the loop of the dialog Execute opens, and the test expects Execute to return only
            // after the Tick closes that dialog.
            System.Windows.Forms.Timer finder = new System.Windows.Forms.Timer { Interval = 200 };
            finder.Tick += delegate
            {
                if (Application.OpenForms.Count == 0) return;
                opened = Application.OpenForms[0];
                title = opened.Text;
                if (opened is frm9KDO)
                {
                    // tabs starts as null, and null + string gives the string, so the result is
                    // "tbDO tbWDT " with a trailing space.
                    foreach (TabPage page in Dialog.Find<TabControl>(opened, "tb").TabPages) tabs += page.Name + " ";
                }
                opened.Close();
            };
            IPlugin plugin = new I8KDIO();

            finder.Start();
            plugin.Execute(Dialog.Slot("8055", 1, 8, 8), false);
            Assert.IsType<frm8KDIO>(opened);
            Assert.Equal("I-8055 at slot 1", title);

            // Clearing opened stops the second assertion from passing on the first form.
            opened = null;
            // This is a 9057 with 0 DI and 16 DO, and the test expects it to get frm9KDO with its
            // two tabs.
            plugin.Execute(Dialog.Slot("9057", 2, 0, 16), false);
            finder.Stop();
            Assert.IsType<frm9KDO>(opened);
            Assert.Equal("tbDO tbWDT ", tabs);
        }

        [Fact]
        public void AModuleIDTooShortIsReportedAndOpensNothing()
        {
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            // Console.Out is redirected because EventCenter writes each event to the console. The
            // expected text has the "message: detail" shape that Raise writes.
            Console.SetOut(log);
            try
            {
                new I8KDIO().Execute(Dialog.Slot("8", 0, 8, 8), false);
            }
            finally
            {
                // Restoring in finally keeps later output on the console even if Execute throws.
                Console.SetOut(console);
            }
            Assert.StartsWith("8 Load Form Failed: ", log.ToString());
            Assert.Empty(Application.OpenForms);
        }
    }

    public class Frm8KDIOTests
    {
        [Fact]
        public void TheLiveViewShowsTheInputsAndAClickSwitchesAnOutput()
        {
            frm8KDIO form = new frm8KDIO(Dialog.Slot("8055", 3, 8, 8, "A5"));
            form.Show();
            try
            {
                Label diValue = Dialog.Find<Label>(form, "lbDIValue");
                Dialog.PumpUntil(() => diValue.Text == "000000A5");
                Assert.Equal("000000A5", diValue.Text);
                for (int ch = 0; ch < 8; ch++)
                {
                    // 0xA5 is 1010 0101, so channels 0, 2, 5 and 7 expect the green and the rest
                    // expect black. ToArgb is compared because Color equality also compares names,
                    // and Color.Black is a named color.
                    Color expected = (0xA5 >> ch & 1) == 1 ? Color.FromArgb(128, 255, 128) : Color.Black;
                    Assert.Equal(expected.ToArgb(), Dialog.Find<Label>(form, "DI" + ch).BackColor.ToArgb());
                }

                Dialog.Click(form, "DO3");
                // Clicking DO3 sets bit 3 only, so the module on slot 3 holds 8.
                Assert.Equal(8u, Platform.i8KReadDO(3));
                Label doValue = Dialog.Find<Label>(form, "lbDOValue");
                Dialog.PumpUntil(() => doValue.Text == "00000008h");
                Assert.Equal("00000008h", doValue.Text);
                Assert.True(Dialog.Find<CheckBox>(form, "DO3").Checked);
                Assert.False(Dialog.Find<CheckBox>(form, "DO2").Checked);
            }
            finally
            {
                // Closing in finally keeps a failed test from leaving a form in
                // Application.OpenForms, which another test expects to be empty.
                form.Close();
            }
        }

        [Fact]
        public void TheLowPassFilterIsSetReadBackAndShownOnOpen()
        {
            // The form is never shown. The reopened form reads 25 straight after construction, so
            // the filter value comes from the module and not from the first form.
            frm8KDIO form = new frm8KDIO(Dialog.Slot("8055", 4, 8, 0));
            Dialog.Find<TextBox>(form, "txtLpf").Text = "25";
            Dialog.Click(form, "btnLpf");
            Assert.Equal("25", Dialog.Find<TextBox>(form, "txtLpf").Text);

            frm8KDIO reopened = new frm8KDIO(Dialog.Slot("8055", 4, 8, 0));
            Assert.Equal("25", Dialog.Find<TextBox>(reopened, "txtLpf").Text);
        }
    }

    public class Frm9KDOTests
    {
        [Fact]
        public void TheDIOModuleShowsItsInputsSwitchesAnOutputAndSetsItsFilter()
        {
            frm9KDO form = new frm9KDO(Dialog.Slot("9055", 5, 8, 8, "A5"));
            // The form is not shown, so Activated never runs its monitor loop, and the test runs
            // one pass by hand.
            Dialog.Monitor(form, "ReadDIO");
            Assert.Equal("000000A5h", Dialog.Find<Label>(form, "lbDIHex").Text);
            // 0xA5 is 165, shown as ten zero-padded digits. The DO decimal at 321 expects no
            // padding.
            Assert.Equal("0000000165", Dialog.Find<Label>(form, "lbDIDeci").Text);

            Dialog.Click(form, "DO1");
            uint value = 0;
            PACNET.PAC_IO.ReadDO(IntPtr.Zero, 5, 8, ref value);
            Assert.Equal(2u, value);
            Dialog.Monitor(form, "ReadDIO");
            Assert.Equal("00000002h", Dialog.Find<Label>(form, "lbDOHex").Text);
            Assert.Equal("2", Dialog.Find<Label>(form, "lbDODeci").Text);

            Dialog.Find<TextBox>(form, "txtLpf").Text = "30";
            Dialog.Click(form, "btnLpf");
            short lpf = 0;
            Platform.Read_DI_LPF(5, ref lpf);
            Assert.Equal(30, lpf);
            Assert.Equal("30", Dialog.Find<TextBox>(form, "txtLpf").Text);
        }

        [Fact]
        public void PowerOnAndSafeValuesTakeThePresentOutputs()
        {
            frm9KDO form = new frm9KDO(Dialog.Slot("9057", 6, 0, 16));
            Dialog.Click(form, "DO0");
            Dialog.Click(form, "DO4");
            // DO0 and DO4 give 1 + 16 = 0x11 = 17, which both the power-on and the safe-value
            // labels are expected to show.
            Dialog.Monitor(form, "ReadDIO");

            Dialog.Click(form, "btnPowerOn");
            Assert.Equal("00000011h", Dialog.Find<Label>(form, "lbPowerHex").Text);
            Assert.Equal("17", Dialog.Find<Label>(form, "lbPowerDeci").Text);
            Dialog.Click(form, "btnSafeValue");
            Assert.Equal("00000011h", Dialog.Find<Label>(form, "lbSafeHex").Text);

            Dialog.Find<ComboBox>(form, "cboPowerOn").SelectedIndex = 2;
            Dialog.Click(form, "btnPowerOnType");
            short enStatus = 0;
            frm9KDO.pac_GetModulePowerOnEnStatus(6, ref enStatus);
            Assert.Equal(2, enStatus);
            // After power-on type index 2 is applied, the test expects the power-on button to be
            // disabled.
            Assert.False(Dialog.Find<Button>(form, "btnPowerOn").Enabled);

            // Opened again as a module with DI as well, it shows what the module holds.
            frm9KDO reopened = new frm9KDO(Dialog.Slot("9055", 6, 8, 16));
            try
            {
                // OnLoad is protected; invoking it raises Load without showing the window, so the
                // load handlers fill the labels from the module.
                typeof(Form).GetMethod("OnLoad", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(reopened, new object[] { EventArgs.Empty });
                Assert.Equal("00000011h", Dialog.Find<Label>(reopened, "lbPowerHex").Text);
                Assert.Equal("00000011h", Dialog.Find<Label>(reopened, "lbSafeHex").Text);
                Assert.Equal(2, Dialog.Find<ComboBox>(reopened, "cboPowerOn").SelectedIndex);
            }
            finally
            {
                reopened.Close();
            }
        }

        [Fact]
        public void AnUnrefreshedWatchdogTimesOutToTheSafeValueUntilReset()
        {
            frm9KDO form = new frm9KDO(Dialog.Slot("9057", 7, 0, 16));
            Dialog.Click(form, "DO0");
            Dialog.Monitor(form, "ReadDIO");
            // The safe value taken here is 0x1. Then DO1 makes the outputs 0x3, so a fall back to
            // the safe value shows as a change.
            Dialog.Click(form, "btnSafeValue");
            Dialog.Click(form, "DO1");

            Dialog.Find<CheckBox>(form, "ckEnWDT").Checked = true;
            Dialog.Find<TextBox>(form, "txtWDTTimeout").Text = "1";
            // With host OK unchecked nothing refreshes the watchdog, and the 300 ms wait is meant
            // to outlast the timeout of 1.
            Dialog.Find<CheckBox>(form, "ckHostOK").Checked = false;
            Dialog.Click(form, "btnConfigWDT");
            Thread.Sleep(300);

            Dialog.Monitor(form, "GetLastOutputStatus");
            Assert.Equal("WDT Timeout", Dialog.Find<StatusBar>(form, "sbar").Text);
            Assert.StartsWith("Power Up as Safe Value", form.Text);
            Dialog.Monitor(form, "ReadDIO");
            // After the timeout the test expects the outputs to be back at the safe value 0x1 and
            // not at 0x3.
            Assert.Equal("00000001h", Dialog.Find<Label>(form, "lbDOHex").Text);

            Dialog.Click(form, "btnResetWDT");
            Dialog.Monitor(form, "GetLastOutputStatus");
            // After the reset the status bar is expected to be empty again.
            Assert.Equal("", Dialog.Find<StatusBar>(form, "sbar").Text);
        }
    }
}

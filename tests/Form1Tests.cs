/*
 * Exercises Form1 through its private controls, while the pac8024W readback calls confirm what
 * each button click actually wrote to the card. Each test sets combo boxes and text by index,
 * clicks a button and then checks the form's text or the per-slot, per-channel values. Control
 * reads private fields by name through reflection. Output bundles the steps needed for one write.
 * xUnit builds a new instance for every test, so each test starts with a fresh form.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using i8024W_Basic_Info_Csharp;
using pac8024WNet;
using Xunit;

namespace i8024W_Basic_Info_Tests
{
    /// <summary>
    /// Drives Form1 as Program starts it, on the driver stand-in in stubs/ with cards in slots 0
    /// and 3.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        readonly Form1 form = new Form1();

        public Form1Tests()
        {
            // Field initializers run before this body, so Form1 is already constructed here. Only
            // the code that runs at Show or later sees the slot list.
            Environment.SetEnvironmentVariable("I8024W_SLOTS", "03");
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        T Control<T>(string name)
        {
            // If a control is renamed, GetField returns null and this line throws a
            // NullReferenceException instead of failing an assertion.
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Type index 0 to 3 means voltage, current, hex voltage and hex current, as the readbacks
        /// in the tests below show.
        /// </summary>
        void Output(int slot, int ch, int type, string value)
        {
            Control<ComboBox>("cboSlotIndex").SelectedIndex = slot;
            Control<ComboBox>("cboChIndex").SelectedIndex = ch;
            Control<ComboBox>("cboRange").SelectedIndex = type;
            Control<TextBox>("txtAO").Text = value;
            Control<Button>("btnAO").PerformClick();
        }

        [Fact]
        public void StartShowsLibraryVersionAndDateAndFillsTheLists()
        {
            Assert.Equal("0100", Control<TextBox>("txtLibVer").Text);
            // Accepts a three-letter month, a space-padded day and a four-digit year, followed by
            // any trailing NUL characters.
            Assert.Matches(new Regex(@"^[A-Z][a-z]{2} [ \d]\d \d{4}\0*$"), Control<TextBox>("txtLibDate").Text);
            Assert.Equal(4, Control<ComboBox>("cboRange").Items.Count);
            Assert.Equal(8, Control<ComboBox>("cboSlotIndex").Items.Count);
            Assert.Equal(4, Control<ComboBox>("cboChIndex").Items.Count);
        }

        [Fact]
        public void SlotChoiceTellsWhetherACardSitsThere()
        {
            Control<ComboBox>("cboSlotIndex").SelectedIndex = 3;
            Assert.Equal("Find a 8024W at slot 3", Control<Label>("lbID").Text);
            Control<ComboBox>("cboSlotIndex").SelectedIndex = 5;
            Assert.Equal("No 8024W at slot 5", Control<Label>("lbID").Text);
        }

        [Fact]
        public void EachOutputTypeReachesTheChosenSlotAndChannel()
        {
            Output(3, 0, 0, "-5");
            Output(3, 1, 1, "10");
            Output(3, 2, 2, "-1234");
            Output(3, 3, 3, "20000");
            Assert.Equal(-5f, pac8024W.VoltageOut_Readback(3, 0), 3);
            Assert.Equal(10f, pac8024W.CurrentOut_Readback(3, 1), 3);
            Assert.Equal(-1234, pac8024W.VoltageOut_Hex_Readback(3, 2));
            Assert.Equal(20000, pac8024W.CurrentOut_Hex_Readback(3, 3));
            // Slot 0 was never written, so it still reads 0, which shows the writes stayed on slot
            // 3.
            Assert.Equal(0, pac8024W.VoltageOut_Hex_Readback(0, 0));
        }

        [Fact]
        public void OutOfRangeOrNonNumericValueIsRefusedUntilTheNextGoodWrite()
        {
            string range = "Output Data out of range", notNumber = "Output Data is not a valid number";
            string[][] refused = { new[] { "0", "11", range }, new[] { "1", "-1", range }, new[] { "2", "40000", range },
                new[] { "3", "-1", range }, new[] { "0", "", notNumber }, new[] { "2", "abc", notNumber } };
            // Writes a known value of 100 first, so the test can show that each refused write
            // leaves the value unchanged.
            Output(0, 1, 2, "100");
            foreach (string[] typeValueAndMessage in refused)
            {
                Output(0, 1, int.Parse(typeValueAndMessage[0]), typeValueAndMessage[1]);
                Assert.Equal(typeValueAndMessage[2], Control<StatusBar>("sBar").Text);
                Assert.Equal(100, pac8024W.VoltageOut_Hex_Readback(0, 1));
            }
            Output(0, 1, 2, "200");
            // A successful write clears the error message that the last refusal left in the status
            // bar.
            Assert.Equal("", Control<StatusBar>("sBar").Text);
            Assert.Equal(200, pac8024W.VoltageOut_Hex_Readback(0, 1));
        }

        [Fact]
        public void ExitClosesTheForm()
        {
            Control<Button>("btnExit").PerformClick();
            // Lets the close request be processed before the test checks Visible.
            Application.DoEvents();
            Assert.False(form.Visible);
        }

        [Fact]
        public void CalibrationReadsHandTheCardValuesBack()
        {
            // The starting values differ from every expected result, so each assertion proves that
            // the ref arguments were overwritten.
            int max = 0, min = 1;
            float gain = 0, offset = 1;
            pac8024W.Voltage_Gain(0, 0, ref max, ref min);
            Assert.Equal(new[] { 32767, -32768 }, new[] { max, min });
            pac8024W.Current_Gain(0, 0, ref max, ref min);
            Assert.Equal(new[] { 32767, 0 }, new[] { max, min });
            pac8024W.ReadGainOffsetInfo(0, 0, 0, ref gain, ref offset);
            Assert.Equal(new[] { 1f, 0f }, new[] { gain, offset });
        }
    }
}

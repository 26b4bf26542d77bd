/*
 * Drives Form4 the way a user would: it shows the window, fills boxes, clicks buttons and answers
 * the dialogs they open. It checks the results in control text, in private fields read by
 * reflection, and in the CAN log file named by the CANLOG variable. Dialogs are answered by UI
 * timers armed before the click, because a modal dialog blocks the click until it closes. Each
 * test gets a fresh form and an emptied log file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WindowsFormsApp1;
using Xunit;

// One window at a time, and the adapter stand-in keeps its state across tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsFormsApp1.Tests
{
    public class Form4Tests : IDisposable
    {
        /// <summary>
        /// Scratch folder shared by all tests; files in it are overwritten on each run.
        /// </summary>
        static readonly string Dir = Path.Combine(Path.GetTempPath(), "Form4Tests");
        static readonly string CanLog = Path.Combine(Dir, "can.log");
        readonly Form4 form = new Form4();

        public Form4Tests()
        {
            Directory.CreateDirectory(Dir);
            // The tests expect sent and received frames to be written to this file as "TX id
            // bytes" and "RX id bytes" lines.
            Environment.SetEnvironmentVariable("CANLOG", CanLog);
            File.WriteAllText(CanLog, "");
            // Showing the form creates its handles; PerformClick ignores a button that is not
            // visible.
            form.Show();
        }

        public void Dispose()
        {
            // Returns to the first page before disposing, because the TPS page keeps refreshing
            // its boxes while it is selected.
            Get<TabControl>("tabControl1").SelectedIndex = 0;
            form.Dispose();
        }

        /// <summary>
        /// Searches nested controls as well; an unknown name throws IndexOutOfRangeException rather
        /// than returning null.
        /// </summary>
        T Get<T>(string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        object Field(string name) => typeof(Form4).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// The flags include both instance and static methods, so either kind can be reached by
        /// name.
        /// </summary>
        object Call(string name, params object[] args) =>
            typeof(Form4).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(form, args);

        string Text(string name) => Get<Control>(name).Text;

        void SetText(string name, string text) => Get<Control>(name).Text = text;

        void Click(string name)
        {
            var button = Get<Button>(name);
            // A button on a page that is not selected is hidden, and PerformClick would then do
            // nothing, so its page is selected and the messages are pumped first.
            if (button.Parent is TabPage page)
                Get<TabControl>("tabControl1").SelectedTab = page;
            Application.DoEvents();
            button.PerformClick();
        }

        static void WaitFor(Func<bool> done)
        {
            // Gives up silently after 400 polls of 25 ms, about 10 seconds; the assertion that
            // follows reports a timeout.
            for (int i = 0; i < 400 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(25);
            }
        }

        static void OnDialog(string type, Action<Form> answer)
        {
            // A Windows Forms timer still ticks inside a modal dialog's message loop, which is why
            // it can find and answer the dialog.
            var t = new System.Windows.Forms.Timer { Interval = 300 };
            t.Tick += (s, e) =>
            {
                var f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == type);
                if (f == null) return;
                // Stops before answering, so one watcher answers exactly one dialog.
                t.Stop();
                answer(f);
            };
            t.Start();
        }

        /// <summary>
        /// Presses the first button whose text is any of the given texts, such as "Open" or "Save"
        /// for whichever kind of file dialog appears.
        /// </summary>
        static void Press(Form f, params string[] texts) => f.Controls.OfType<Button>().First(b => texts.Contains(b.Text)).PerformClick();

        // Answers the next file dialog and, with replace, the question whether to replace the file.
        static void Answer(string path, bool replace = false, string button = null)
        {
            OnDialog("DialogForm", f =>
            {
                // The second watcher is armed before the file dialog is confirmed, so it is
                // already polling when the replace question opens.
                if (replace)
                    OnDialog("MessageBoxForm", question => Press(question, "OK"));
                // The file name box is taken to be the first empty combo box.
                f.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = path;
                Press(f, button ?? "Open", "Save");
            });
        }

        void LoadConfig(params string[] lines)
        {
            string path = Path.Combine(Dir, "config.csv");
            // The file starts with a header row, and the form is expected to read it with the
            // gb2312 encoding.
            File.WriteAllLines(path, new[] { "项目,值" }.Concat(lines), Encoding.GetEncoding("gb2312"));
            Answer(path);
            Click("button3");
        }

        string NewHistoryFile()
        {
            string path = Path.Combine(Dir, "history.csv");
            // Deleted so that the form finds no file and has to create one with a header.
            File.Delete(path);
            Answer(path);
            // Checking the box opens the file dialog straight away, so the answer is armed before
            // this line.
            Get<CheckBox>("checkBox3").Checked = true;
            return path;
        }

        double[] ParaArr2 => (double[])Field("ParaArr2");

        [Fact]
        public void LoadConfig_SetsFlagsValuesAndConfigRows()
        {
            var list = Get<CheckedListBox>("checkedListBox1");
            // The item is checked first to show that a 0 flag in the file unchecks it.
            list.SetItemChecked(0, true);
            LoadConfig("#Sensor_Supply_isEnable,0", "#VR_isEnable,1", "#IAC3_isEnable,1", "#IAC_IO_isEnable,1", "#INJ3_isEnable,1",
                "#Gears_Value,5", "#TMR_1,12", "#SingleGears,1", "#SpeedLimit,1",
                "#CONFIG,Step12,5,800,20,0", "#CONFIG,Step13,40,900,30,0", "#CONFIG,第14步,6,1500,60,7");

            // The indices follow the list order: 1 is VR, 33 IAC3, 34 IAC_IO and 44 INJ3.
            Assert.Equal(new[] { 1, 33, 34, 44 }, list.CheckedIndices.Cast<int>());
            Assert.Equal("5", Text("Para_textBox1"));
            Assert.Equal("12", Text("TMR_textBox1"));
            Assert.True(Get<CheckBox>("SingleGears_checkBox").Checked);
            Assert.True(Get<CheckBox>("checkBox4").Checked);
            // Three CONFIG lines give only two rows: the Step13 line is expected to be dropped.
            Assert.Equal(2, Field("TestCount"));
            var rows = (int[,])Field("_gConfigArr");
            Assert.Equal(new[] { 1, 12, 5, 800, 20, 0 }, Enumerable.Range(0, 6).Select(i => rows[0, i]));
            // The step number comes from the digits in the label, so "第14步" gives 14, just as
            // "Step12" gives 12.
            Assert.Equal(new[] { 1, 14, 6, 1500, 60, 7 }, Enumerable.Range(0, 6).Select(i => rows[1, i]));
        }

        [Fact]
        public void FailButton_ShowsFailOnRed()
        {
            Click("button1");
            Assert.Equal("Fail", Text("Test_textBox2"));
            Assert.Equal(System.Drawing.Color.Red, Get<TextBox>("Test_textBox2").BackColor);
        }

        [Fact]
        public void HistoryFile_NewGetsHeader_ExistingStays_CancelUnchecks()
        {
            var box = Get<CheckBox>("checkBox3");
            string path = NewHistoryFile();
            Assert.StartsWith("ID,时间,Sensor Supply,VR,VSS,", File.ReadAllText(path));
            Assert.Contains("不存在，" + path, Text("textBox1"));
            Assert.True(box.Checked);

            File.WriteAllText(path, "old");
            box.Checked = false;
            Answer(path, true);
            box.Checked = true;
            Assert.Equal("old", File.ReadAllText(path));
            Assert.EndsWith("存在" + Environment.NewLine, Text("textBox1"));

            box.Checked = false;
            Answer("", false, "Cancel");
            box.Checked = true;
            Assert.False(box.Checked);
        }

        [Fact]
        public void S19Files_ValidRecordsGiveDataAndSum_BadRecordsClear()
        {
            string good = Path.Combine(Dir, "good.s19"), badSum = Path.Combine(Dir, "badsum.s19"), badCount = Path.Combine(Dir, "badcount.s19");
            // The form is expected to join the data bytes of the S1, S2 and S3 records and to skip
            // the S0 and S9 records.
            File.WriteAllLines(good, new[] { "S0050000686929", "S107000001020304EE", "S206010000AABB93", "S3060002000010E7", "S9030000FC" });
            File.WriteAllLines(badSum, new[] { "S107000001020304EE", "S206010000AABB94" });
            // The count field of this record does not match its length, so the file should be
            // rejected.
            File.WriteAllLines(badCount, new[] { "S108000001020304EE" });

            Answer(good);
            Click("button7");
            Assert.Equal(good, Text("label33"));
            Assert.Equal("01020304AABB10", Field("_gFileString1"));
            Assert.Equal(383u, Field("_gECUFileCheckSum1"));

            Answer(good);
            Click("button8");
            Assert.Equal(good, Text("label34"));
            Assert.Equal("01020304AABB10", Field("_gFileString2"));
            Answer(badSum);
            Click("button8");
            // A bad file clears the data from an earlier good load of the same slot.
            Assert.Equal("", Field("_gFileString2"));

            Answer(badCount);
            Click("button7");
            Assert.Equal("", Field("_gFileString1"));
        }

        [Fact]
        public void Main_OpensWindowWithFourPages()
        {
            int pages = 0;
            var t = new System.Windows.Forms.Timer { Interval = 300 };
            t.Tick += (s, e) =>
            {
                // The test's own form is also open, so only a second Form4 counts.
                var main = Application.OpenForms.OfType<Form4>().FirstOrDefault(f => f != form);
                if (main == null) return;
                t.Stop();
                pages = ((TabControl)main.Controls.Find("tabControl1", true)[0]).TabCount;
                main.Close();
            };
            t.Start();
            // Entry point runs its own message loop and returns only after the timer closes the
            // window.
            typeof(Form4).Assembly.EntryPoint.Invoke(null, null);
            Assert.Equal(4, pages);
        }

        [Fact]
        public void OpenAdapter_Button31GreysOut_Button32EnablesIt()
        {
            Click("button31");
            // button31 stays disabled while the device is open; button32 enables it again.
            Assert.False(Get<Button>("button31").Enabled);
            Click("button32");
            Assert.True(Get<Button>("button31").Enabled);
        }

        [Fact]
        public void GearSettings_EachModeSentOnType0AndAnswered()
        {
            Click("button31");
            SetText("Para_textBox1", "5");
            SetText("Para_textBox2", "20");
            foreach (var b in new[] { "button2", "button5", "button6", "button9" })
                Click(b);
            string log = File.ReadAllText(CanLog);
            for (int mode = 0; mode < 4; mode++)
            {
                // Para_textBox2 "20" is sent as 0x14, and the mode byte runs 00 to 03 for the four
                // buttons.
                Assert.Contains("TX 700 05 03 01 05 14 0" + mode, log);
                // The reply has 0x40 added to the second byte, 03 becoming 43, and repeats the
                // rest.
                Assert.Contains("RX 708 05 43 01 05 14 0" + mode, log);
            }
        }

        [Fact]
        public void BenchStart_SendsOnType2()
        {
            Click("button31");
            Click("button10");
            Assert.Contains("TX 702 02 0a 01\nRX 70a 02 0a 01", File.ReadAllText(CanLog));
        }

        [Fact]
        public void BenchOutputs_ReadBackAsLiveValues()
        {
            Click("button31");
            // Each pair is an output index and a value, sent one at a time with button12.
            foreach (var (index, value) in new[] { ("3", "512"), ("1", "800"), ("18", "1000") })
            {
                SetText("textBox2", index);
                SetText("textBox4", value);
                Click("button12");
            }
            Click("button11");

            // Index 18 with value 1000 goes out as bytes 03 e8, since 1000 is 0x03e8.
            Assert.Contains("TX 703 04 0c 02 03 e8", File.ReadAllText(CanLog));
            Assert.Equal(1.65, ParaArr2[3], 6);
            Assert.Equal(800, ParaArr2[8]);
            // The values read back are not the raw settings: 512 reads as 1.65, and 1000 reads as
            // 250.
            Assert.Equal(250, ParaArr2[18]);
        }

        [Fact]
        public void LiveValues_AdapterNotOpen_NoReplyAndValuesStay()
        {
            // Closing the adapter first means the read gets no reply, so nothing is logged and the
            // old value 7 must survive.
            Call("VCI_CloseDevice", 4u, 0u);
            ParaArr2[3] = 7;
            Click("button11");
            Assert.Equal(7, ParaArr2[3]);
            Assert.Equal("", File.ReadAllText(CanLog));
        }

        void OpenTpsPage()
        {
            Click("button31");
            Get<TabControl>("tabControl1").SelectedIndex = 3;
        }

        [Fact]
        public void Tps_PageShowsWhatTheEcuHolds()
        {
            Click("button31");
            // The last four bytes hold 0x00c8 and 0x0064, that is 200 and 100, which the page
            // should show.
            Call("SendCanCommd", "3b0500c80064", 1);
            // 7b is 3b with 0x40 added, following the same reply pattern as 43 for 03.
            Call("Check_PR", "7b05", 1);
            Get<TabControl>("tabControl1").SelectedIndex = 3;
            WaitFor(() => Text("textBox26") == "200");
            // Stops refreshing before the checks, so the values cannot change under the
            // assertions.
            Click("button32");
            Assert.Equal("200", Text("textBox26"));
            Assert.Equal("100", Text("textBox25"));
        }

        [Fact]
        public void Tps_CalibrateWritesValues_InvalidTextThrowsFirst()
        {
            OpenTpsPage();
            Get<CheckBox>("checkBox9").Checked = true;
            // Manual input makes the value boxes editable; they are read-only otherwise.
            Assert.False(Get<TextBox>("textBox26").ReadOnly);

            // Empty text and numbers outside 0 to 65535 throw out of the click before the button
            // is disabled or the status is set.
            foreach (var bad in new[] { "", "-1", "65536" })
            {
                SetText("textBox26", bad);
                Assert.ThrowsAny<Exception>(() => Click("button33"));
                Assert.True(Get<Button>("button33").Enabled);
                Assert.Equal("", Text("textBox27"));
            }

            SetText("textBox26", "1234");
            SetText("textBox25", "567");
            Click("button33");
            Assert.Equal("标定中", Text("textBox27"));
            WaitFor(() => Text("textBox27") != "标定中");
            Assert.Equal("标定成功", Text("textBox27"));
            Assert.True(Get<Button>("button33").Enabled);

            Get<CheckBox>("checkBox9").Checked = false;
            SetText("textBox26", "");
            SetText("textBox25", "");
            // With manual input off the page refreshes again, so the cleared boxes refill with
            // what was written.
            WaitFor(() => Text("textBox25") != "");
            Click("button32");
            Assert.Equal("1234", Text("textBox26"));
            Assert.Equal("567", Text("textBox25"));
        }

        [Fact]
        public void Tps_CalibrateWithoutReply_ShowsFailed()
        {
            OpenTpsPage();
            Click("button32");
            Get<CheckBox>("checkBox9").Checked = true;
            SetText("textBox26", "1");
            SetText("textBox25", "2");
            // Closed after the values are set so that the write goes out but no reply arrives.
            Call("VCI_CloseDevice", 4u, 0u);
            Click("button33");
            WaitFor(() => Text("textBox27") != "标定中");
            Assert.Equal("标定失败", Text("textBox27"));
            Assert.True(Get<Button>("button33").Enabled);
        }

        [Fact]
        public void Worker_DoesNotKeepTheProcessAlive()
        {
            Click("button31");
            Click("button32");
            // A background thread does not keep the process alive after the window closes.
            Assert.True(((Thread)Field("childThread3")).IsBackground);
        }

        [Fact]
        public void TestCase3_MeasuredStepsPass_LogAndHistoryRows()
        {
            LoadConfig("#Speed_ERR_Value,10", "#CONFIG,Step1,1,800,20,0", "#CONFIG,Step2,2,1500,60,0");
            string path = NewHistoryFile();
            Click("button31");
            Click("button13");

            // Both configured steps are expected to log a line ending in " OK"; the line may end
            // in "\r" because the split is on "\n" only.
            Assert.Equal(2, Text("textBox1").Split('\n').Count(l => l.EndsWith(" OK\r") || l.EndsWith(" OK")));
            var rows = File.ReadAllLines(path).Skip(1).Select(l => l.Split(',')).ToArray();
            Assert.Equal(new[] { "1", "2" }, rows.Select(r => r[0]));
            // Columns 2 to 4 are Sensor Supply, VR and VSS; Sensor Supply is blank because it was
            // not enabled in the config.
            Assert.All(rows, r => Assert.Equal(new[] { "", "OK", "OK" }, r.Skip(2).Take(3)));
            // Each row has the ID, the time and one column for each of the other channels: 34 in
            // all.
            Assert.All(rows, r => Assert.Equal(34, r.Length));
            Assert.Equal("Pass", Text("Test_textBox2"));
            Assert.Equal(System.Drawing.Color.Green, Get<TextBox>("Test_textBox2").BackColor);
        }

        [Fact]
        public void TestCase3_UnmeasurableSpeedOrNoRows_Fail()
        {
            Click("button31");
            Click("button13");
            // With no config loaded there are no steps, and that alone is a fail.
            Assert.Equal("Fail", Text("Test_textBox2"));

            // 20000 is set so that the second step cannot be measured within the allowed error of
            // 10, so the last logged line ends in " NG".
            LoadConfig("#Speed_ERR_Value,10", "#CONFIG,Step1,1,800,20,0", "#CONFIG,Step2,2,20000,20,0");
            Click("button13");
            Assert.EndsWith(" NG" + Environment.NewLine, Text("textBox1"));
            Assert.Equal("Fail", Text("Test_textBox2"));
            Assert.Equal(System.Drawing.Color.Red, Get<TextBox>("Test_textBox2").BackColor);
        }
    }
}

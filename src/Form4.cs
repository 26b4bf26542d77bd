/*
 * Drives an ECU test bench over a CAN adapter through the native ControlCAN.dll calls. Requests go
 * out as single frames with a length prefix on 0x700 to 0x703. RecMsg collects replies from the
 * request ID plus 8 and joins multi-frame replies, and Check_PRhwithString waits for a reply,
 * retrying on silence or on a response-pending answer. A CSV file loaded by button3_Click fills
 * the checklist, the parameter boxes and _gConfigArr; TestCase3 then sets each row's speeds
 * through button12_Click, reads them back through button11_Click into ParaArr2, judges them and
 * can append them to a history CSV. button31_Click opens the device and starts a background thread
 * that, while tab 3 is shown, reads and writes two calibration values through shared flags, and
 * two S-record files can be loaded, checked and summed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Management;
using System.Runtime.InteropServices;



namespace WindowsFormsApp1
{
    public partial class Form4 : Form
    {
        /// <summary>
        /// Laid out sequentially so that VCI_InitCAN reads the fields in their declared order and
        /// widths; button31_Click fills one instance before starting channel 0, so the field order
        /// must stay as it is.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct VCI_INIT_CONFIG
        {
            public UInt32 AccCode;
            public UInt32 AccMask;
            public UInt32 Reserved;
            public byte Filter;
            public byte Timing0;
            public byte Timing1;
            public byte Mode;
        }

        /// <summary>
        /// One CAN frame as passed by ref to VCI_Transmit and VCI_Receive. Data and Reserved are
        /// marshalled inline at fixed sizes of 8 and 3 bytes, so SendCanFrame and RecMsg allocate
        /// them at exactly those sizes before each call; DataLen tells how many bytes of Data
        /// count.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct VCI_CAN_OBJ
        {
            /// <summary>
            /// Compared against the expected reply ID in RecMsg; frames with any other ID are
            /// thrown away there.
            /// </summary>
            public UInt32 ID;
            public UInt32 TimeStamp;
            public byte TimeFlag;
            public byte SendType;
            public byte RemoteFlag;
            public byte ExternFlag;
            /// <summary>
            /// For received frames RecMsg does not read this; it takes the payload length from the
            /// first data byte instead.
            /// </summary>
            public byte DataLen;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] Data;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] Reserved;
        }

        /// <summary>
        /// Every call below gets m_devtype and m_devind, and the channel-level calls always get
        /// channel 0 here; a zero return from open or transmit is what the calling code treats as
        /// failure.
        /// </summary>
        [DllImport("ControlCAN.dll")]
        private static extern UInt32 VCI_OpenDevice(UInt32 DeviceType, UInt32 DeviceInd, UInt32 Reserved);
        [DllImport("ControlCAN.dll")]
        private static extern UInt32 VCI_CloseDevice(UInt32 DeviceType, UInt32 DeviceInd);
        [DllImport("ControlCAN.dll")]
        private static extern UInt32 VCI_InitCAN(UInt32 DeviceType, UInt32 DeviceInd, UInt32 CANInd, ref VCI_INIT_CONFIG pInitConfig);
        [DllImport("ControlCAN.dll")]
        private static extern UInt32 VCI_StartCAN(UInt32 DeviceType, UInt32 DeviceInd, UInt32 CANInd);
        /// <summary>
        /// Len is the number of frames in pSend; every call here passes one frame.
        /// </summary>
        [DllImport("ControlCAN.dll")]
        private static extern UInt32 VCI_Transmit(UInt32 DeviceType, UInt32 DeviceInd, UInt32 CANInd, ref VCI_CAN_OBJ pSend, UInt32 Len);
        /// <summary>
        /// Returns the number of frames copied into pReceive; RecMsg asks for one at a time with
        /// WaitTime 0 and loops while the result is positive.
        /// </summary>
        [DllImport("ControlCAN.dll")]
        private static extern UInt32 VCI_Receive(UInt32 DeviceType, UInt32 DeviceInd, UInt32 CANInd, ref VCI_CAN_OBJ pReceive, UInt32 Len, Int32 WaitTime);

        // Request CAN ID of each type: 0 gear settings, 1 ECU, 2 bench board 1, 3 bench board 2.
        // Every reply comes on its request ID + 8.
        private static readonly UInt32[] _gCanIdArr = { 0x700, 0x701, 0x702, 0x703 };

        /// <summary>
        /// Device type and index given to every native call; button31_Click sets them to these same
        /// values again before opening.
        /// </summary>
        UInt32 m_devtype = 4;
        UInt32 m_devind = 0;
        /// <summary>
        /// Becomes 1 once VCI_OpenDevice has succeeded in button31_Click.
        /// </summary>
        int m_bOpen = 0;

        /// <summary>
        /// Number of #CONFIG rows stored by the last CSV load; TestCase3 walks rows 0 to
        /// TestCount-1 and button3_Click resets it to 0 before reading.
        /// </summary>
        int TestCount = 0;
        /// <summary>
        /// One row per #CONFIG line: column 0 is the in-use flag, 1 the step number from the digits
        /// of the label, 2 the third CSV field (at most 32), 3 the engine speed target, 4 the
        /// vehicle speed target and 5 the sixth field.
        /// </summary>
        int[,] _gConfigArr = new int[32, 6];
        /// <summary>
        /// When it is 6, Check_PRhwithString copies bytes 4 and 5 of a matching reply into
        /// _gCheckSumStr; button12_Click sets it to 0 after a failed send or reply.
        /// </summary>
        int _gDownStatus = 0;
        string _gCheckSumStr = "";
        /// <summary>
        /// Byte copy of the last 61 04 reply, filled by button11_Click and decoded into ParaArr2,
        /// whose slots 8 and 10 TestCase3 compares with its targets.
        /// </summary>
        byte[] _gCanDataBuf2 = new byte[4096];
        double[] ParaArr2 = new double[30];

        /// <summary>
        /// Shared between the UI thread and CallToChildThread2: _gSendTPSdata asks for one
        /// calibration write and is cleared by the thread, while _gTPSCAL keeps the reads going
        /// until button32 clears it.
        /// </summary>
        bool _gSendTPSdata = false;
        bool _gTPSCAL = false;
        /// <summary>
        /// Copy of the selected tab index so the background thread can test it without touching the
        /// control; the thread acts only while it is 3.
        /// </summary>
        int _gtabControlID = 0;
        /// <summary>
        /// Typed values that sendTPSData writes; button33_Click sets them before it raises
        /// _gSendTPSdata, so the thread never sends half-updated values.
        /// </summary>
        UInt16 _gMANG;
        UInt16 _gCONF;
        /// <summary>
        /// Created on the first successful open in button31_Click and kept for the life of the
        /// form.
        /// </summary>
        ThreadStart childref3;
        Thread childThread3;

        /// <summary>
        /// History CSV chosen through checkBox3; TestCase3 appends one line per step to it while
        /// the box is checked.
        /// </summary>
        string _gFilePath = "";
        /// <summary>
        /// Data bytes of the two S-record files as hex text, record after record, and their byte
        /// sums; a text is emptied when any record of its file fails a check.
        /// </summary>
        string _gFileString1 = "";
        string _gFileString2 = "";
        UInt32 _gECUFileCheckSum1 = 0;
        UInt32 _gECUFileCheckSum2 = 0;

        /// <summary>
        /// Only builds the controls; the CAN device is opened later by button31_Click, which other
        /// handlers rely on.
        /// </summary>
        public Form4()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The text "1" checks the item, any other integer unchecks it, and text that is not an
        /// integer throws FormatException from Convert.ToInt32.
        /// </summary>
        private void SetValue_checkedListBox1(string str, int index)
        {
            checkedListBox1.SetItemChecked(index, Convert.ToInt32(str) == 1);
        }

        /// <summary>
        /// Reads the decimal digits in order and skips every other character, so "Step12" and "1a2"
        /// both give 12 and text with no digits gives 0.
        /// </summary>
        private int GetNumWithStr(string str)
        {
            int Num = 0;
            foreach (char c in str)
            {
                if (c >= '0' && c <= '9')
                    Num = Num * 10 + (c - '0');
            }
            return Num;
        }

        /// <summary>
        /// Appends to textBox1, so it has to run on the UI thread; its callers are UI event
        /// handlers.
        /// </summary>
        private void Print_Func(string str)
        {
            textBox1.AppendText(str + Environment.NewLine);
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            _gtabControlID = tabControl1.SelectedIndex;
        }

        /// <summary>
        /// BitConverter writes bytes as "0A-1B"; dropping the dashes and lowering the case gives
        /// "0a1b", the form every reply comparison here uses. Start plus Count beyond the array
        /// throws.
        /// </summary>
        private static string ToHexStr(byte[] Data, int Start, int Count)
        {
            return BitConverter.ToString(Data, Start, Count).Replace("-", "").ToLower();
        }

        /// <summary>
        /// Each pair of hex digits becomes one byte and DataLen is the number of pairs, so "022104"
        /// goes out as the 3 bytes 02 21 04; an odd last digit is dropped. The flag fields stay
        /// zero and the frame is sent on channel 0.
        /// </summary>
        private int SendCanFrame(UInt32 ID, string HexStr)
        {
            VCI_CAN_OBJ obj = new VCI_CAN_OBJ();
            obj.ID = ID;
            obj.DataLen = (byte)(HexStr.Length / 2);
            obj.Data = new byte[8];
            obj.Reserved = new byte[3];
            for (int i = 0; i < obj.DataLen; i++)
                obj.Data[i] = Convert.ToByte(HexStr.Substring(i * 2, 2), 16);
            return (int)VCI_Transmit(m_devtype, m_devind, 0, ref obj, 1);
        }

        /// <summary>
        /// Sends the hex text as one ISO 15765-2 single frame on the type's request ID and returns
        /// what VCI_Transmit returns: nonzero when it was sent.
        /// </summary>
        private int SendCanCommd(string HexStr, int type)
        {
            // The prefix is the payload length as two hex digits, so "2104" for type 1 goes out as
            // "022104" on 0x701 and "3b0501900064" as "063b0501900064".
            return SendCanFrame(_gCanIdArr[type], (HexStr.Length / 2).ToString("x2") + HexStr);
        }

        /// <summary>
        /// Takes the frames waiting for the type's reply ID and returns the payloads of the whole
        /// messages as lowercase hex text in arrival order, "" when none.
        /// </summary>
        private string RecMsg(int type)
        {
            // Replies come on the request ID plus 8, so 0x709 for the ECU's 0x701.
            UInt32 RecID = _gCanIdArr[type] + 8;
            string RecStr = "";
            VCI_CAN_OBJ obj = new VCI_CAN_OBJ();
            obj.Data = new byte[8];
            obj.Reserved = new byte[3];

            // With WaitTime 0 the loop drains what is already queued and ends at the first empty
            // read; frames for other IDs are read and lost rather than kept for a later call.
            while (VCI_Receive(m_devtype, m_devind, 0, ref obj, 1, 0) > 0)
            {
                if (obj.ID != RecID)
                    continue;
                // The high nibble of the first byte is the frame type; 0 is a single frame whose
                // low nibble is the payload length, so 03 61 04 00 adds "610400".
                if ((obj.Data[0] >> 4) == 0)
                    RecStr += ToHexStr(obj.Data, 1, obj.Data[0] & 0x0f);
                else if ((obj.Data[0] >> 4) == 1)
                {
                    // A first frame: the flow control frame asks for the consecutive frames,
                    // which are awaited for half a second at most.
                    int MsgLen = (obj.Data[0] & 0x0f) * 256 + obj.Data[1];
                    // The length has 12 bits, the low nibble of byte 0 times 256 plus byte 1, so
                    // 10 14 gives 20; the first frame carries the first 6 bytes.
                    string MsgStr = ToHexStr(obj.Data, 2, 6);
                    // Flow control with clear-to-send, block size 0 and separation time 0, letting
                    // the sender stream every consecutive frame without waiting for another flow
                    // control.
                    SendCanFrame(_gCanIdArr[type], "300000");
                    // Only empty reads advance Wait, 50 of them 10 ms apart; frames of other IDs
                    // or types are dropped without counting. Each consecutive frame adds 7 bytes
                    // without its sequence number being checked, so a 20-byte message is complete
                    // after 6 + 7 + 7.
                    for (int Wait = 0; (MsgStr.Length < MsgLen * 2) && (Wait < 50);)
                    {
                        if (VCI_Receive(m_devtype, m_devind, 0, ref obj, 1, 0) == 0)
                        {
                            Wait++;
                            Thread.Sleep(10);
                        }
                        else if ((obj.ID == RecID) && ((obj.Data[0] >> 4) == 2))
                            MsgStr += ToHexStr(obj.Data, 1, 7);
                    }
                    // Padding past MsgLen is cut off; a message still short when the wait runs out
                    // is dropped whole. Every message found in one call is joined to the others,
                    // so callers see them as one string.
                    if (MsgStr.Length >= MsgLen * 2)
                        RecStr += MsgStr.Substring(0, MsgLen * 2);
                }
            }
            return RecStr;
        }

        /// <summary>
        /// Returns 1 when the reply begins with the whole expected text, parameters included, else
        /// 0; expecting "4301060100" fails on "4301060101".
        /// </summary>
        private int Check_PR(string pr_msg, int type)
        {
            return Check_PRhwithString(pr_msg, type).StartsWith(pr_msg, StringComparison.Ordinal) ? 1 : 0;
        }

        /// <summary>
        /// Loads a comma-separated configuration file read as GB2312. The first line is skipped as
        /// a header, and the first field of every later line chooses which control or _gConfigArr
        /// row takes the following fields; unknown keys are ignored.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {


            OpenFileDialog ofd1 = new OpenFileDialog();
            ofd1.Filter = "CSV files (*.csv)|*.csv";
            ofd1.FilterIndex = 0;
            ofd1.RestoreDirectory = true;
            ofd1.FileName = null;
            ofd1.Title = "选择配置文件";
            if (ofd1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {


                System.Data.DataTable csvDataTable = new System.Data.DataTable();
                FileStream fs = new FileStream(ofd1.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                StreamReader sr = new StreamReader(fs, System.Text.Encoding.GetEncoding("gb2312"));




                //记录每次读取的一行记录 
                string strLine = "";
                string[] aryLine;
                bool IsFirst = true;
                int StrNum = 0;

                // Reset before reading so only this file's rows count; the in-use flag of all 32
                // rows is cleared too, while the other columns keep old values until overwritten.
                TestCount = 0;

                for (int i = 0; i < 32; i++)
                    _gConfigArr[i, 0] = 0;


                while ((strLine = sr.ReadLine()) != null)
                {
                    // A plain split on commas with no quoting, so no field can hold a comma.
                    aryLine = strLine.Split(',');

                    if (IsFirst)
                    {
                        IsFirst = false;
                    }
                    else
                    {
                        // Each #..._isEnable key sets one checkedListBox1 item at a fixed index
                        // that follows the list's item order, not the order of these branches.
                        if (aryLine[0] == "#Sensor_Supply_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 0);//0
                        }
                        else if (aryLine[0] == "#VR_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 1);//1
                        }
                        else if (aryLine[0] == "#VSS_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 2);//2
                        }
                        else if (aryLine[0] == "#DIAG_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 3);//3
                        }
                        else if (aryLine[0] == "#PNSW_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 4);//4
                        }
                        else if (aryLine[0] == "#TPS_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 5);//5
                        }
                        else if (aryLine[0] == "#MAP_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 6);//6
                        }
                        else if (aryLine[0] == "#ROLLOVER_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 7);//7
                        }
                        else if (aryLine[0] == "#O2A_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 8);//8
                        }
                        else if (aryLine[0] == "#O2B_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 9);//9
                        }
                        else if (aryLine[0] == "#CLT_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 10);//10
                        }
                        else if (aryLine[0] == "#MAT_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 11);//11
                        }
                        else if (aryLine[0] == "#Spark1_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 12);//12
                        }
                        else if (aryLine[0] == "#Spark2_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 13);//13
                        }
                        else if (aryLine[0] == "#INJ1_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 14);//14
                        }
                        else if (aryLine[0] == "#INJ2_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 15);//15
                        }
                        else if (aryLine[0] == "#IAC_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 16);//16
                        }
                        else if (aryLine[0] == "#CCP_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 17);//17
                        }
                        else if (aryLine[0] == "#O2HTR_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 18);//18
                        }
                        else if (aryLine[0] == "#FPR_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 19);//19
                        }
                        else if (aryLine[0] == "#MIL_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 20);//20
                        }
                        else if (aryLine[0] == "#TACH_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 21);//21
                        }
                        else if (aryLine[0] == "#IGN_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 22);//22
                        }
                        else if (aryLine[0] == "#CLT2_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 23);//23
                        }
                        else if (aryLine[0] == "#PF_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 24);//24
                        }
                        else if (aryLine[0] == "#PAT1_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 25);//25
                        }
                        else if (aryLine[0] == "#PAT2_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 26);//26
                        }
                        else if (aryLine[0] == "#UVRT_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 27);//27
                        }
                        else if (aryLine[0] == "#EOV1_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 28);//28
                        }
                        else if (aryLine[0] == "#EOV2_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 29);//29
                        }
                        else if (aryLine[0] == "#EOV3_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 30);//30
                        }
                        else if (aryLine[0] == "#9958_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 31);//31
                        }
                        else if (aryLine[0] == "#IAC2_isEnable")
                        {
                            // Keys from here on use indices above 31, past the 32 channels named
                            // in the history header.
                            SetValue_checkedListBox1(aryLine[1], 32);
                        }

                        else if (aryLine[0] == "#IAC3_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 33);
                        }

                        else if (aryLine[0] == "#IAC_IO_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 34);
                        }

                        else if (aryLine[0] == "#TPS2_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 35);
                        }

                        else if (aryLine[0] == "#TPS3_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 36);
                        }

                        else if (aryLine[0] == "#5VREF1_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 37);
                        }

                        else if (aryLine[0] == "#Spark3_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 38);
                        }

                        else if (aryLine[0] == "#Spark4_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 39);
                        }
                        else if (aryLine[0] == "#INJ3_isEnable")
                        {
                            // INJ3 to INJ8 take 44 to 49, while Spark5 to Spark8 further down take
                            // 40 to 43.
                            SetValue_checkedListBox1(aryLine[1], 44);
                        }
                        else if (aryLine[0] == "#INJ4_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 45);
                        }



                        else if (aryLine[0] == "#Spark5_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 40);
                        }

                        else if (aryLine[0] == "#Spark6_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 41);
                        }
                        else if (aryLine[0] == "#INJ5_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 46);
                        }
                        else if (aryLine[0] == "#INJ6_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 47);
                        }
                        else if (aryLine[0] == "#Spark7isEnable")
                        {
                            // This key has no underscore before isEnable, so the file must spell
                            // it exactly this way to match.
                            SetValue_checkedListBox1(aryLine[1], 42);
                        }
                        else if (aryLine[0] == "#Spark8_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 43);
                        }
                        else if (aryLine[0] == "#INJ7_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 48);
                        }
                        else if (aryLine[0] == "#INJ8_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 49);
                        }
                        else if (aryLine[0] == "#5VREF2_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 50);
                        }
                        else if (aryLine[0] == "#DC1_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 51);
                        }
                        else if (aryLine[0] == "#DC2_isEnable")
                        {
                            SetValue_checkedListBox1(aryLine[1], 52);
                        }

                        

                        else if (aryLine[0] == "#Gears_Value")
                        {
                            // Parameter values are copied as raw text and parsed only when a
                            // handler uses them: Para_textBox1 and 2 by the gear commands,
                            // Para_textBox3 by TestCase3.
                            Para_textBox1.Text = aryLine[1];
                        }
                        else if (aryLine[0] == "#GearsMiss_Value")
                        {
                            Para_textBox2.Text = aryLine[1];
                        }
                        else if (aryLine[0] == "#Speed_ERR_Value")
                        {
                            Para_textBox3.Text = aryLine[1];
                        }
                        else if (aryLine[0] == "#Voltage_ERR_Value")
                        {
                            textBox13.Text = aryLine[1];

                        }
                        else if (aryLine[0] == "#Pulse_ERR_Value")
                        {
                            textBox14.Text = aryLine[1];

                        }
                        else if (aryLine[0] == "#MS_ERR_Value")
                        {
                            textBox15.Text = aryLine[1];

                        }
                        else if (aryLine[0] == "#TMR_1")
                        {
                            TMR_textBox1.Text = aryLine[1];

                        }
                        else if (aryLine[0] == "#TMR_2")
                        {
                            TMR_textBox2.Text = aryLine[1];

                        }
                        else if (aryLine[0] == "#TMR_3")
                        {
                            TMR_textBox3.Text = aryLine[1];

                        }
                        else if (aryLine[0] == "#O2AB_1")
                        {
                            O2AB_textBox1.Text = aryLine[1];

                        }
                        else if (aryLine[0] == "#O2AB_2")
                        {
                            O2AB_textBox2.Text = aryLine[1];

                        }
                        else if (aryLine[0] == "#O2AB_3")
                        {
                            O2AB_textBox3.Text = aryLine[1];

                        }
                        else if (aryLine[0] == "#CLT_1")
                        {
                            CLT_textBox1.Text = aryLine[1];

                        }
                        else if (aryLine[0] == "#CLT_2")
                        {
                            CLT_textBox2.Text = aryLine[1];

                        }
                        else if (aryLine[0] == "#CLT_3")
                        {
                            CLT_textBox3.Text = aryLine[1];

                        }
                        else if (aryLine[0] == "#MAT_1")
                        {
                            MAT_textBox1.Text = aryLine[1];

                        }
                        else if (aryLine[0] == "#MAT_2")
                        {
                            MAT_textBox2.Text = aryLine[1];

                        }
                        else if (aryLine[0] == "#MAT_3")
                        {
                            MAT_textBox3.Text = aryLine[1];

                        }
                        else if (aryLine[0] == "#SingleGears")
                        {
                            // As with the checklist, only 1 checks the box and any other integer
                            // clears it, while non-numeric text throws.
                            StrNum = Convert.ToInt32(aryLine[1]);
                            if (StrNum == 1)
                            {
                                SingleGears_checkBox.Checked = true;
                            }
                            else
                                SingleGears_checkBox.Checked = false;
                        }

                        else if (aryLine[0] == "#ECU250K")
                        {
                            StrNum = Convert.ToInt32(aryLine[1]);
                            if (StrNum == 1)
                            {
                                checkBox10.Checked = true;
                            }
                            else
                                checkBox10.Checked = false;
                        }



                        else if (aryLine[0] == "#SpeedLimit")
                        {
                            StrNum = Convert.ToInt32(aryLine[1]);
                            if (StrNum == 1)
                            {
                                checkBox4.Checked = true;
                            }
                            else
                                checkBox4.Checked = false;
                        }
                        else if (aryLine[0] == "#Ratio")
                        {
                            Para_textBox4.Text = aryLine[1];
                        }
                        else if (aryLine[0] == "#Offset")
                        {
                            Para_textBox5.Text = aryLine[1];
                        }
                        else if (aryLine[0] == "#TPSMAPFLAG")
                        {
                            StrNum = Convert.ToInt32(aryLine[1]);

                            if (StrNum == 1)
                            {
                                checkBox5.Checked = true;
                            }
                            else
                                checkBox5.Checked = false;
                        }

                        else if (aryLine[0] == "#CONFIG")
                        {
                            // #CONFIG fields are the step label, a number that must be at most 32
                            // or the line is skipped without taking a row, the engine speed, the
                            // vehicle speed and one more value.
                            StrNum = Convert.ToInt32(aryLine[2]);

                            if (StrNum > 32)
                                continue;

                            // Rows fill in file order, so TestCount is also the index of the next
                            // free row.
                            _gConfigArr[TestCount, 0] = 1;
                            _gConfigArr[TestCount, 2] = StrNum;

                            // Only the digits of the label count, so "Step03" is stored as 3.
                            StrNum = GetNumWithStr(aryLine[1]);
                            _gConfigArr[TestCount, 1] = StrNum;//序号

                            StrNum = Convert.ToInt32(aryLine[3]);
                            _gConfigArr[TestCount, 3] = StrNum;//转速

                            StrNum = Convert.ToInt32(aryLine[4]);
                            _gConfigArr[TestCount, 4] = StrNum;//VSS

                            StrNum = Convert.ToInt32(aryLine[5]);
                            _gConfigArr[TestCount, 5] = StrNum;


                            TestCount++;




                        }
                    }

                }


                // The reader and stream are closed only after the loop reaches the end of the
                // file.
                sr.Close();
                fs.Close();

            }



        }

        /// <summary>
        /// Shows the failed state; TestCase3 also calls it directly when a run does not pass.
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            Test_textBox2.BackColor = Color.Red;
            Test_textBox2.Text = "Fail";

        }

        /// <summary>
        /// Sends 03 01, the gear count and missing-gear count from Para_textBox1 and 2, each as at
        /// least two hex digits, and a last byte 00 to the gear-setting ID, then waits for 43 01
        /// with the same bytes. Gears 6 and missing 1 give "0301060100", sent as "050301060100".
        /// </summary>
        private void button2_Click_2(object sender, EventArgs e)
        {
            int k;
            int k2;
            string DataStr = "7101";
            string DataStr2 = "";
            string ParaStr = "1801";
            Int64 ParaInt;

            // Convert.ToInt64 throws on empty or non-numeric text before anything is sent; a value
            // above 255 gives more than two hex digits and so a longer frame.
            ParaInt = Convert.ToInt64(Para_textBox1.Text);
            ParaStr = Convert.ToString(ParaInt, 16).PadLeft(2, '0');
            ParaInt = Convert.ToInt64(Para_textBox2.Text);

            ParaStr += Convert.ToString(ParaInt, 16).PadLeft(2, '0');

            DataStr2 = "0301" + ParaStr + "00";

            DataStr = "4301" + ParaStr + "00";



            k = SendCanCommd(DataStr2, 0);

            if (k == 0)
            {

            }



            // Runs on the UI thread, so the form does not respond while Check_PRhwithString waits,
            // which can take about 5 s without a reply.
            k2 = Check_PR(DataStr, 0);



            if (k2 == 0)
            {

            }
        }



        /// <summary>
        /// Same gear exchange as button2_Click_2 with last byte 01.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            int k;
            int k2;

            string DataStr = "7102";
            string DataStr2 = "";
            string ParaStr = "1801";
            Int64 ParaInt;

            ParaInt = Convert.ToInt64(Para_textBox1.Text);
            ParaStr = Convert.ToString(ParaInt, 16).PadLeft(2, '0');
            ParaInt = Convert.ToInt64(Para_textBox2.Text);

            ParaStr += Convert.ToString(ParaInt, 16).PadLeft(2, '0');

            DataStr2 = "0301" + ParaStr + "01";

            DataStr = "4301" + ParaStr + "01";



            k = SendCanCommd(DataStr2, 0);

            if (k == 0)
            {

            }



            k2 = Check_PR(DataStr, 0);



            if (k2 == 0)
            {

            }
        }

        /// <summary>
        /// Reads an S-record file. Every S1, S2 and S3 record has its length and checksum checked
        /// and its data bytes appended to _gFileString1 as hex; other record types are skipped.
        /// Only after the whole file passes does _gECUFileCheckSum1 become the sum of all data
        /// bytes.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd1 = new OpenFileDialog();
            ofd1.Filter = "S19 files (*.s19)|*.s19";
            ofd1.FilterIndex = 0;
            ofd1.RestoreDirectory = true;
            ofd1.FileName = null;
            ofd1.Title = "选择S19文件";
            if (ofd1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                label33.Text = ofd1.FileName;
                StreamReader sr = new StreamReader(ofd1.FileName, Encoding.Default);
                String line;
                byte[] CanDataBuf = new Byte[100];
                int k;
                int k2;
                _gFileString1 = "";
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.StartsWith("S3") || line.StartsWith("S2") || line.StartsWith("S1"))
                    {
                        UInt32 CanLen = 0;

                        byte sum = 0, sum2;
                        byte count = Convert.ToByte(line.Substring(2, 2), 16);
                        // The count byte covers address, data and checksum and must equal the hex
                        // pairs after the first four characters; a 42-character record needs count
                        // 0x13, 19.
                        if (count != (line.Length - 4) / 2)
                        {
                            // A bad record empties the data and returns, so _gECUFileCheckSum1
                            // keeps its previous value while label33 already shows the new file
                            // name.
                            _gFileString1 = "";
                            sr.Close();
                            return;
                        }
                        // The buffer gets the count, address, data and checksum bytes in that
                        // order.
                        for (k2 = 2; k2 < line.Length; k2 += 2)
                        {
                            CanDataBuf[CanLen++] = Convert.ToByte(line.Substring(k2, 2), 16);
                        }


                        // When this loop ends k indexes the last byte, the record checksum, which
                        // the comparison below relies on.
                        for (k = 0; k < CanLen - 1; k++)
                        {
                            sum += CanDataBuf[k];

                        }
                        // The record checksum is the ones' complement of the low byte of the sum,
                        // so a sum ending in 0x34 needs checksum 0xcb.
                        sum2 = (byte)(255 - sum);
                        if (sum2 != CanDataBuf[k])
                        {
                            _gFileString1 = "";
                            sr.Close();
                            return;
                        }

                        // The address width is the type digit plus one: 2 bytes for S1, 3 for S2,
                        // 4 for S3. Data starts after the type, count and address characters and
                        // leaves out the checksum byte, so an S1 record with count 19 gives 16
                        // data bytes from character 8.
                        int addrlen = (Convert.ToInt16(line.Substring(1, 1)) + 1);
                        _gFileString1 += line.Substring(4 + addrlen * 2, (count - 1 - addrlen) * 2);


                    }


                }
                // A plain sum of the data bytes, so data 01 ff gives 0x100.
                _gECUFileCheckSum1 = 0;
                for (int i = 0; i < _gFileString1.Length / 2; i++)
                {
                    _gECUFileCheckSum1 += Convert.ToByte(_gFileString1.Substring(i * 2, 2), 16);
                }
                sr.Close();
            }
        }

        /// <summary>
        /// Same S-record load as button7_Click for the second file, using label34, _gFileString2
        /// and _gECUFileCheckSum2.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd1 = new OpenFileDialog();
            ofd1.Filter = "S19 files (*.s19)|*.s19";
            ofd1.FilterIndex = 0;
            ofd1.RestoreDirectory = true;
            ofd1.FileName = null;
            ofd1.Title = "选择S19文件";
            if (ofd1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                label34.Text = ofd1.FileName;
                StreamReader sr = new StreamReader(ofd1.FileName, Encoding.Default);
                String line;
                byte[] CanDataBuf = new Byte[100];
                int k;
                int k2;
                _gFileString2 = "";
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.StartsWith("S3") || line.StartsWith("S2") || line.StartsWith("S1"))
                    {
                        UInt32 CanLen = 0;

                        byte sum = 0, sum2;
                        byte count = Convert.ToByte(line.Substring(2, 2), 16);
                        if (count != (line.Length - 4) / 2)
                        {
                            _gFileString2 = "";
                            sr.Close();
                            return;
                        }
                        for (k2 = 2; k2 < line.Length; k2 += 2)
                        {
                            CanDataBuf[CanLen++] = Convert.ToByte(line.Substring(k2, 2), 16);
                        }


                        for (k = 0; k < CanLen - 1; k++)
                        {
                            sum += CanDataBuf[k];

                        }
                        sum2 = (byte)(255 - sum);
                        if (sum2 != CanDataBuf[k])
                        {
                            _gFileString2 = "";
                            sr.Close();
                            return;
                        }

                        int addrlen = (Convert.ToInt16(line.Substring(1, 1)) + 1);
                        _gFileString2 += line.Substring(4 + addrlen * 2, (count - 1 - addrlen) * 2);


                    }


                }
                _gECUFileCheckSum2 = 0;
                for (int i = 0; i < _gFileString2.Length / 2; i++)
                {
                    _gECUFileCheckSum2 += Convert.ToByte(_gFileString2.Substring(i * 2, 2), 16);
                }
                sr.Close();
            }
        }

        private void button6_Click(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// When checked, picks the history file: an existing file is kept and appended to, a new
        /// one is created with a header of ID, time and the 32 channel names. Unchecking keeps
        /// _gFilePath, but TestCase3 writes only while the box is checked.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox3.Checked)
            {
                SaveFileDialog ofd1 = new SaveFileDialog();
                ofd1.Filter = "CSV files (*.CSV)|*.CSV";
                ofd1.FilterIndex = 0;
                ofd1.RestoreDirectory = true;
                ofd1.FileName = null;
                ofd1.Title = "选择或新建历史文件";
                if (ofd1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _gFilePath = ofd1.FileName;
                    if (System.IO.File.Exists(ofd1.FileName))
                    {

                        Print_Func("存在");
                    }
                    else
                    {
                        Print_Func("不存在，" + ofd1.FileName);
                        // File.OpenWrite creates the file, and the header is its first line.
                        FileStream fs = File.OpenWrite(ofd1.FileName);
                        StreamWriter sw = new StreamWriter(fs);
                        string str = "ID,时间,Sensor Supply,VR,VSS,DIAG,PNSW,TPS,MAP,ROLLOVER,O2A,O2B,CLT,MAT,Spark1,Spark2,INJ1,INJ2,IAC,CCP,O2HTR,FPR,MIL,TACH,IGN,CLT2,FP,PAT1,PAT2,UVRT,EOV1,EOV2,EOV3,9958EN";

                        sw.WriteLine(str);
                        sw.Flush();
                        sw.Close();
                    }




                }
                else
                {
                    // Cancelling unchecks the box, which raises this handler again with Checked
                    // false and so does nothing further.
                    checkBox3.Checked = false;
                }
            }


        }

        /// <summary>
        /// Gear exchange with last byte 03; button2_Click_3 below sends exactly the same.
        /// </summary>
        private void button9_Click_1(object sender, EventArgs e)
        {
            int k;
            int k2;

            string DataStr = "7103";
            string DataStr2 = "";
            string ParaStr = "1801";
            Int64 ParaInt;

            ParaInt = Convert.ToInt64(Para_textBox1.Text);
            ParaStr = Convert.ToString(ParaInt, 16).PadLeft(2, '0');
            ParaInt = Convert.ToInt64(Para_textBox2.Text);

            ParaStr += Convert.ToString(ParaInt, 16).PadLeft(2, '0');

            DataStr2 = "0301" + ParaStr + "03";

            DataStr = "4301" + ParaStr + "03";



            k = SendCanCommd(DataStr2, 0);

            if (k == 0)
            {

            }



            k2 = Check_PR(DataStr, 0);



            if (k2 == 0)
            {

            }
        }

        private void button2_Click_3(object sender, EventArgs e)
        {
            int k;
            int k2;

            string DataStr = "7103";
            string DataStr2 = "";
            string ParaStr = "1801";
            Int64 ParaInt;

            ParaInt = Convert.ToInt64(Para_textBox1.Text);
            ParaStr = Convert.ToString(ParaInt, 16).PadLeft(2, '0');
            ParaInt = Convert.ToInt64(Para_textBox2.Text);

            ParaStr += Convert.ToString(ParaInt, 16).PadLeft(2, '0');

            DataStr2 = "0301" + ParaStr + "03";

            DataStr = "4301" + ParaStr + "03";



            k = SendCanCommd(DataStr2, 0);

            if (k == 0)
            {

            }



            k2 = Check_PR(DataStr, 0);



            if (k2 == 0)
            {

            }
        }

        /// <summary>
        /// Gear exchange with last byte 02.
        /// </summary>
        private void button6_Click_1(object sender, EventArgs e)
        {
            int k;
            int k2;

            string DataStr = "7103";
            string DataStr2 = "";
            string ParaStr = "1801";
            Int64 ParaInt;

            ParaInt = Convert.ToInt64(Para_textBox1.Text);
            ParaStr = Convert.ToString(ParaInt, 16).PadLeft(2, '0');
            ParaInt = Convert.ToInt64(Para_textBox2.Text);

            ParaStr += Convert.ToString(ParaInt, 16).PadLeft(2, '0');

            DataStr2 = "0301" + ParaStr + "02";

            DataStr = "4301" + ParaStr + "02";



            k = SendCanCommd(DataStr2, 0);

            if (k == 0)
            {

            }



            k2 = Check_PR(DataStr, 0);



            if (k2 == 0)
            {

            }
        }

        /// <summary>
        /// Gear exchange with last byte 01, the same as button5_Click.
        /// </summary>
        private void button5_Click_1(object sender, EventArgs e)
        {

            int k;
            int k2;

            string DataStr = "7103";
            string DataStr2 = "";
            string ParaStr = "1801";
            Int64 ParaInt;

            ParaInt = Convert.ToInt64(Para_textBox1.Text);
            ParaStr = Convert.ToString(ParaInt, 16).PadLeft(2, '0');
            ParaInt = Convert.ToInt64(Para_textBox2.Text);

            ParaStr += Convert.ToString(ParaInt, 16).PadLeft(2, '0');

            DataStr2 = "0301" + ParaStr + "01";

            DataStr = "4301" + ParaStr + "01";



            k = SendCanCommd(DataStr2, 0);

            if (k == 0)
            {

            }



            k2 = Check_PR(DataStr, 0);



            if (k2 == 0)
            {

            }
        }

        /// <summary>
        /// Sends 0a 01 to bench board 1 and counts as success only a reply that starts with those
        /// same two bytes, not the first byte plus 0x40.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            int k;
            int k2;

            string DataStr = "7103";
            string DataStr2 = "";

            DataStr2 = "0a01";

            DataStr = "0a01";



            k = SendCanCommd(DataStr2, 2);

            if (k == 0)
            {

            }



            k2 = Check_PR(DataStr, 2);



            if (k2 == 0)
            {

            }
        }

        /// <summary>
        /// Waits for a reply of the given type and returns the raw hex text whatever it holds, the
        /// expected reply, a negative response, something else, or "" after the retries run out;
        /// callers have to check the prefix themselves, as Check_PR does.
        /// </summary>
        private string Check_PRhwithString(string pr_msg, int type)
        {
            string CheckStatus = "wait";
            string PR_Recv = "";

            // An empty read is retried after 1 s while this count lasts, giving six reads and
            // about 5 s before it gives up with "".
            UInt32 ErrorCount = 5;

            while (CheckStatus == "wait")
            {
                // A new read happens only when nothing is held, so text left after a pending
                // response is examined before reading again.
                if (PR_Recv == "")
                    PR_Recv = RecMsg(type);
                if (PR_Recv.Length == 0)
                {
                    if (ErrorCount != 0)
                    {
                        ErrorCount--;
                        Task.Delay(1000).Wait();
                    }
                    else
                    {
                        CheckStatus = "stop";
                    }


                }
                else if (PR_Recv.Substring(0, 2) == "7f")
                {

                    // 7f starts a negative response whose third byte is the reason. With 78,
                    // response pending, those 3 bytes are dropped and waiting restarts with 6
                    // retries, so "7f2178" leads to a fresh read; any other reason ends the wait
                    // and the 7f text is returned.
                    if (PR_Recv.Substring(4, 2) == "78")
                    {
                        CheckStatus = "wait";
                        ErrorCount = 6;
                        PR_Recv = PR_Recv.Substring(6, PR_Recv.Length - 6);
                    }
                    else
                    {
                        CheckStatus = "stop";
                    }
                }
                else if ((PR_Recv.Length >= pr_msg.Length) && (PR_Recv.Substring(0, pr_msg.Length) == pr_msg))
                {
                    // Hex characters 8 to 11 are reply bytes 4 and 5, kept only while _gDownStatus
                    // is 6.
                    if ((_gDownStatus == 6) && (PR_Recv.Length >= 12))
                        _gCheckSumStr = PR_Recv.Substring(8, 4);


                    // Any status other than "wait" ends the loop.
                    CheckStatus = "ongoing";

                }
                else
                {
                    // A reply that is neither negative nor expected ends the wait and is returned
                    // as it is.
                    CheckStatus = "stop";
                }


            }

            if (CheckStatus == "ongoing")
                return PR_Recv;
            else
                return PR_Recv;
        }

        /// <summary>
        /// Requests 21 04 from the ECU and decodes the 61 04 reply into ParaArr2 as 16-bit words,
        /// high byte first, that follow the two header bytes.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
            string PR_Recv;

            string DataStr = "7103";
            string pc_str;

            pc_str = "2104";

            DataStr = "6104";


            if (SendCanCommd(pc_str, 1) == 0)
            {

            }

            PR_Recv = Check_PRhwithString(DataStr, 1);

            // Replies shorter than 10 bytes leave ParaArr2 unchanged; TestCase3 zeroes it first,
            // so such a reply reads as 0.
            if (PR_Recv.Length < 20)
                return;

            int k;
            int i = 0;

            // Copies the whole reply into _gCanDataBuf2, one byte per hex pair.
            for (k = 0; k < PR_Recv.Length; k += 2)
            {
                _gCanDataBuf2[i++] = Convert.ToByte(PR_Recv.Substring(k, 2), 16);


            }

            int j = 0;
            for (k = 0; k < 30; k++)
            {
                ParaArr2[k] = 0;
            }
            // Word j is bytes 2+2j and 3+2j, and the bound is the byte count minus one so the last
            // word ends at the last byte. Words 0 to 7 are raw/1024*3.3, so 512 gives 1.65; after
            // that even slots are raw*0.25 and odd ones raw/327.68, so 0f a0 (4000) in slot 8
            // gives 1000.
            for (k = 2; k < (PR_Recv.Length - 2) / 2; k += 2)
            {
                if (j < 8)
                    ParaArr2[j++] = (_gCanDataBuf2[k] * 256 + _gCanDataBuf2[k + 1]) / 1024.0 * 3.3;
                else
                {
                    if (j % 2 != 0)
                        ParaArr2[j++] = (_gCanDataBuf2[k] * 256 + _gCanDataBuf2[k + 1]) / 327.68;
                    else
                        ParaArr2[j++] = (_gCanDataBuf2[k] * 256 + _gCanDataBuf2[k + 1]) * 0.25;
                }


            }
        }

        /// <summary>
        /// Sets one bench output from textBox2 (index) and textBox4 (value), both parsed as UInt16
        /// so negative, non-numeric or over 65535 throws. Indices 0 to 15 go to bench board 1, 16
        /// and up to board 2 with 16 taken off, so 17 becomes index 1 on 0x703.
        /// </summary>
        private void button12_Click(object sender, EventArgs e)
        {
            int k;
            int k2;
            string DataStr = "7103";
            string DataStr2 = "";
            string ParaStr = "1801";
            int OutputValue = Convert.ToUInt16(textBox4.Text);
            int OutputIndex = Convert.ToUInt16(textBox2.Text);
            int TypeNum = 2;

            if (OutputIndex >= 16)
            {
                OutputIndex -= 16;
                TypeNum = 3;
            }
            ParaStr = Convert.ToString(OutputIndex, 16).PadLeft(2, '0');

            // The value fills two bytes as four lowercase hex digits. 1000 gives 03e8, so with index 2
            // the request is 0c0203e8 and the expected reply 4c0203e8.
            ParaStr += Convert.ToString(OutputValue, 16).PadLeft(4, '0');

            DataStr2 = "0c" + ParaStr;

            DataStr = "4c" + ParaStr;



            k = SendCanCommd(DataStr2, TypeNum);

            // The reply is checked only when the frame was sent; either failure sets _gDownStatus
            // to 0.
            if (k == 0)
            {
                _gDownStatus = 0;

            }
            else
            {
                k2 = Check_PR(DataStr, TypeNum);

                if (k2 == 0)
                {
                    _gDownStatus = 0;

                }
            }
        }

        /// <summary>
        /// Loop of the background thread. Every 100 ms, and only while tab 3 is selected, it
        /// performs one pending calibration write and then, while _gTPSCAL is set, one read. The
        /// flag is cleared before sending so one button33 click gives one write, and both calls can
        /// wait seconds in Check_PRhwithString, which delays the next pass.
        /// </summary>
        private void CallToChildThread2()
        {

            while (true)
            {
                if ((_gSendTPSdata == true) && (_gtabControlID == 3))
                {
                    _gSendTPSdata = false;
                    sendTPSData();

                }
                if ((_gTPSCAL == true) && (_gtabControlID == 3))
                {
                    getTPSData();

                }
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Opens device type 4 index 0, initialises and starts channel 0, turns on calibration
        /// reading and starts the polling thread; the send and read handlers expect this to have
        /// run first.
        /// </summary>
        private void button31_Click(object sender, EventArgs e)
        {



            m_devtype = 4;
            m_devind = 0;
            // Closing first lets the button reopen a device left open.
            VCI_CloseDevice(m_devtype, m_devind);
            // A failed open shows an error and returns before polling is turned on.
            if (VCI_OpenDevice(m_devtype, m_devind, 0) == 0)
            {

                MessageBox.Show("打开设备失败,请检查设备类型和设备索引号是否正确", "错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            m_bOpen = 1;
            VCI_INIT_CONFIG config = new VCI_INIT_CONFIG();
            //设备必须在打开状态，下面的初始化和启动就能成功

            config.AccCode = 0;
            // Acceptance code 0 with mask all ones and the timing bytes go to VCI_InitCAN as
            // written; RecMsg filters replies by ID on its own.
            config.AccMask = 0xFFFFFFFF;
            config.Timing0 = 0;
            config.Timing1 = 0x1C;
            config.Filter = 2;
            config.Mode = 0;
            VCI_InitCAN(m_devtype, m_devind, 0, ref config);

            VCI_StartCAN(m_devtype, m_devind, 0);
            // Reading starts as soon as the channel is up but acts only while tab 3 is shown.
            _gTPSCAL = true;

            if (childref3 == null)
                childref3 = new ThreadStart(CallToChildThread2);
            // The thread is created on the first click and marked as background so it does not
            // keep the process alive after the form closes.
            if (childThread3 == null)
            {
                childThread3 = new Thread(childref3);
                childThread3.IsBackground = true;
                childThread3.Start();
            }
            else
            {
                if (((childThread3.ThreadState & ThreadState.Running) == 0) || ((childThread3.ThreadState & ThreadState.Background) == 0))
                {

                }
                else
                    childThread3.Start();
            }



            // Stays disabled until button32 stops reading, which keeps the open sequence from
            // running twice.
            button31.Enabled = false;


        }

        /// <summary>
        /// Unlocks the two calibration boxes for typing; while checked, getTPSData no longer
        /// overwrites them.
        /// </summary>
        private void checkBox9_Changed(object sender, EventArgs e)
        {
            if(checkBox9.Checked)
            {
                textBox25.ReadOnly = false;
                textBox26.ReadOnly = false;
            }
            else
            {
                textBox25.ReadOnly = true;
                textBox26.ReadOnly = true;
            }
        }

        /// <summary>
        /// Stops only the reads; the thread keeps looping, the device stays open and a pending
        /// write still runs.
        /// </summary>
        private void button32_Click(object sender, EventArgs e)
        {
            _gTPSCAL = false;
            button31.Enabled = true;
        }

        /// <summary>
        /// Parses the typed values as UInt16, which throws on bad text, shows the calibrating state
        /// and disables the button until sendTPSData enables it again; the write itself runs on the
        /// polling thread's next pass while tab 3 is shown.
        /// </summary>
        private void button33_Click(object sender, EventArgs e)
        {
            _gMANG = Convert.ToUInt16(textBox26.Text);
            _gCONF = Convert.ToUInt16(textBox25.Text);
            textBox27.Text = "标定中";

            button33.Enabled = false;

            // The half-second sleep blocks the UI thread before the write is requested.
            Thread.Sleep(500);

            _gSendTPSdata = true;
        }

        /// <summary>
        /// Runs the speed test over the loaded #CONFIG rows.
        /// </summary>
        private void button13_Click(object sender, EventArgs e)
        {
            TestCase3();
        }

        /// <summary>
        /// Reads MANG and CONF from the ECU with 21 05 on the polling thread; a reply
        /// "610501900064" shows 400 and 100.
        /// </summary>
        private void getTPSData()
        {
            SendCanCommd("2105", 1);
            string PR_Recv = Check_PRhwithString("6105", 1);

            // 61 05 is followed by MANG and CONF, 16 bits each with the high byte first.
            if ((PR_Recv.Length < 12) || (PR_Recv.Substring(0, 4) != "6105"))
                return;

            // Invoke runs the update on the UI thread and holds this thread until it has finished.
            Invoke((MethodInvoker)delegate
            {
                // While checkBox9 is checked the boxes hold the values being typed.
                if (!checkBox9.Checked)
                {
                    textBox26.Text = Convert.ToUInt16(PR_Recv.Substring(4, 4), 16).ToString();
                    textBox25.Text = Convert.ToUInt16(PR_Recv.Substring(8, 4), 16).ToString();
                }
            });
        }

        /// <summary>
        /// Writes both values with 3b 05, each as four hex digits, so 400 and 100 give
        /// "3b0501900064"; success is a reply starting with 7b 05.
        /// </summary>
        private void sendTPSData()
        {
            SendCanCommd("3b05" + _gMANG.ToString("x4") + _gCONF.ToString("x4"), 1);
            int k2 = Check_PR("7b05", 1);

            Invoke((MethodInvoker)delegate
            {
                // The button comes back whatever the result, so another write can be asked for.
                textBox27.Text = (k2 == 1) ? "标定成功" : "标定失败";
                button33.Enabled = true;
            });
        }

        /// <summary>
        /// Runs each used #CONFIG row: sets engine speed (output 1, VR) and vehicle speed
        /// (output 2, VSS) on the bench, reads them back from the ECU and judges them against
        /// #Speed_ERR_Value.
        /// </summary>
        private void TestCase3()
        {
            int StepCount = 0;
            bool AllPass = true;

            for (int k = 0; k < TestCount; k++)
            {
                if (_gConfigArr[k, 0] != 1)
                    continue;

                // The tolerance is read again for each row and compared inclusively against the
                // absolute difference, so target 1000, reading 1003 and tolerance 5 is OK.
                double ErrValue = Convert.ToDouble(Para_textBox3.Text);
                // Index and value go through textBox2 and textBox4 because button12_Click reads
                // them there; index 1 takes the engine speed and 2 the vehicle speed, both on
                // bench board 1.
                textBox2.Text = "1";
                textBox4.Text = _gConfigArr[k, 3].ToString();
                button12_Click(null, null);
                textBox2.Text = "2";
                textBox4.Text = _gConfigArr[k, 4].ToString();
                button12_Click(null, null);

                // Zeroing first means a failed read shows 0, which is then judged against the
                // target.
                for (int i = 0; i < 30; i++)
                    ParaArr2[i] = 0;
                button11_Click(null, null);

                // Slots 8 and 10 are the 0.25-scaled words 8 and 10 of the 21 04 reply.
                string VRStr = (Math.Abs(ParaArr2[8] - _gConfigArr[k, 3]) <= ErrValue) ? "OK" : "NG";
                string VSSStr = (Math.Abs(ParaArr2[10] - _gConfigArr[k, 4]) <= ErrValue) ? "OK" : "NG";
                string Result = ((VRStr == "OK") && (VSSStr == "OK")) ? "OK" : "NG";

                StepCount++;
                if (Result != "OK")
                    AllPass = false;

                Print_Func("Step" + _gConfigArr[k, 1] + " 转速 " + _gConfigArr[k, 3] + "/" + ParaArr2[8]
                    + " VSS " + _gConfigArr[k, 4] + "/" + ParaArr2[10] + " " + Result);

                // ID, time, then the 32 channels: VR and VSS are the second and third.
                if (checkBox3.Checked)
                    File.AppendAllText(_gFilePath, _gConfigArr[k, 1] + "," + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                        + ",," + VRStr + "," + VSSStr + new string(',', 29) + Environment.NewLine);
            }

            // Pass needs at least one row run and every row OK; a file without #CONFIG rows ends
            // as a fail.
            if ((StepCount > 0) && AllPass)
            {
                Test_textBox2.BackColor = Color.Green;
                Test_textBox2.Text = "Pass";
            }
            else
                button2_Click_1(null, null);
        }

        /// <summary>
        /// Releases the designer's component container and then the base form; the CAN device is
        /// not closed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

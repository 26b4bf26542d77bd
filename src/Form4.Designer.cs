namespace WindowsFormsApp1
{
    partial class Form4
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.button31 = new System.Windows.Forms.Button();
            this.button32 = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button13 = new System.Windows.Forms.Button();
            this.Test_textBox2 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.Para_textBox1 = new System.Windows.Forms.TextBox();
            this.Para_textBox2 = new System.Windows.Forms.TextBox();
            this.Para_textBox3 = new System.Windows.Forms.TextBox();
            this.Para_textBox4 = new System.Windows.Forms.TextBox();
            this.Para_textBox5 = new System.Windows.Forms.TextBox();
            this.TMR_textBox1 = new System.Windows.Forms.TextBox();
            this.TMR_textBox2 = new System.Windows.Forms.TextBox();
            this.TMR_textBox3 = new System.Windows.Forms.TextBox();
            this.O2AB_textBox1 = new System.Windows.Forms.TextBox();
            this.O2AB_textBox2 = new System.Windows.Forms.TextBox();
            this.O2AB_textBox3 = new System.Windows.Forms.TextBox();
            this.CLT_textBox1 = new System.Windows.Forms.TextBox();
            this.CLT_textBox2 = new System.Windows.Forms.TextBox();
            this.CLT_textBox3 = new System.Windows.Forms.TextBox();
            this.MAT_textBox1 = new System.Windows.Forms.TextBox();
            this.MAT_textBox2 = new System.Windows.Forms.TextBox();
            this.MAT_textBox3 = new System.Windows.Forms.TextBox();
            this.textBox13 = new System.Windows.Forms.TextBox();
            this.textBox14 = new System.Windows.Forms.TextBox();
            this.textBox15 = new System.Windows.Forms.TextBox();
            this.SingleGears_checkBox = new System.Windows.Forms.CheckBox();
            this.checkBox10 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button9 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.button12 = new System.Windows.Forms.Button();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.button7 = new System.Windows.Forms.Button();
            this.label33 = new System.Windows.Forms.Label();
            this.button8 = new System.Windows.Forms.Button();
            this.label34 = new System.Windows.Forms.Label();
            this.checkBox9 = new System.Windows.Forms.CheckBox();
            this.textBox25 = new System.Windows.Forms.TextBox();
            this.textBox26 = new System.Windows.Forms.TextBox();
            this.button33 = new System.Windows.Forms.Button();
            this.textBox27 = new System.Windows.Forms.TextBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            this.button31.Location = new System.Drawing.Point(12, 12);
            this.button31.Name = "button31";
            this.button31.Size = new System.Drawing.Size(100, 28);
            this.button31.Text = "打开设备";
            this.button31.Click += new System.EventHandler(this.button31_Click);
            this.button32.Location = new System.Drawing.Point(118, 12);
            this.button32.Name = "button32";
            this.button32.Size = new System.Drawing.Size(100, 28);
            this.button32.Text = "停止";
            this.button32.Click += new System.EventHandler(this.button32_Click);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Location = new System.Drawing.Point(12, 46);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new System.Drawing.Size(776, 500);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabPage1.Controls.Add(this.checkedListBox1);
            this.tabPage1.Controls.Add(this.button3);
            this.tabPage1.Controls.Add(this.button13);
            this.tabPage1.Controls.Add(this.Test_textBox2);
            this.tabPage1.Controls.Add(this.button1);
            this.tabPage1.Controls.Add(this.checkBox3);
            this.tabPage1.Controls.Add(this.textBox1);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "测试";
            this.tabPage2.Controls.Add(this.Para_textBox1);
            this.tabPage2.Controls.Add(this.Para_textBox2);
            this.tabPage2.Controls.Add(this.Para_textBox3);
            this.tabPage2.Controls.Add(this.Para_textBox4);
            this.tabPage2.Controls.Add(this.Para_textBox5);
            this.tabPage2.Controls.Add(this.TMR_textBox1);
            this.tabPage2.Controls.Add(this.TMR_textBox2);
            this.tabPage2.Controls.Add(this.TMR_textBox3);
            this.tabPage2.Controls.Add(this.O2AB_textBox1);
            this.tabPage2.Controls.Add(this.O2AB_textBox2);
            this.tabPage2.Controls.Add(this.O2AB_textBox3);
            this.tabPage2.Controls.Add(this.CLT_textBox1);
            this.tabPage2.Controls.Add(this.CLT_textBox2);
            this.tabPage2.Controls.Add(this.CLT_textBox3);
            this.tabPage2.Controls.Add(this.MAT_textBox1);
            this.tabPage2.Controls.Add(this.MAT_textBox2);
            this.tabPage2.Controls.Add(this.MAT_textBox3);
            this.tabPage2.Controls.Add(this.textBox13);
            this.tabPage2.Controls.Add(this.textBox14);
            this.tabPage2.Controls.Add(this.textBox15);
            this.tabPage2.Controls.Add(this.SingleGears_checkBox);
            this.tabPage2.Controls.Add(this.checkBox10);
            this.tabPage2.Controls.Add(this.checkBox4);
            this.tabPage2.Controls.Add(this.checkBox5);
            this.tabPage2.Controls.Add(this.button2);
            this.tabPage2.Controls.Add(this.button5);
            this.tabPage2.Controls.Add(this.button6);
            this.tabPage2.Controls.Add(this.button9);
            this.tabPage2.Controls.Add(this.button10);
            this.tabPage2.Controls.Add(this.button11);
            this.tabPage2.Controls.Add(this.button12);
            this.tabPage2.Controls.Add(this.textBox2);
            this.tabPage2.Controls.Add(this.textBox4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "参数";
            this.tabPage3.Controls.Add(this.button7);
            this.tabPage3.Controls.Add(this.label33);
            this.tabPage3.Controls.Add(this.button8);
            this.tabPage3.Controls.Add(this.label34);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "文件";
            this.tabPage4.Controls.Add(this.checkBox9);
            this.tabPage4.Controls.Add(this.textBox25);
            this.tabPage4.Controls.Add(this.textBox26);
            this.tabPage4.Controls.Add(this.button33);
            this.tabPage4.Controls.Add(this.textBox27);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "TPS标定";
            this.checkedListBox1.Location = new System.Drawing.Point(6, 6);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(200, 460);
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.Items.AddRange(new object[] {
            "Sensor Supply",
            "VR",
            "VSS",
            "DIAG",
            "PNSW",
            "TPS",
            "MAP",
            "ROLLOVER",
            "O2A",
            "O2B",
            "CLT",
            "MAT",
            "Spark1",
            "Spark2",
            "INJ1",
            "INJ2",
            "IAC",
            "CCP",
            "O2HTR",
            "FPR",
            "MIL",
            "TACH",
            "IGN",
            "CLT2",
            "FP",
            "PAT1",
            "PAT2",
            "UVRT",
            "EOV1",
            "EOV2",
            "EOV3",
            "9958EN",
            "IAC2",
            "IAC3",
            "IAC_IO",
            "TPS2",
            "TPS3",
            "5VREF1",
            "Spark3",
            "Spark4",
            "Spark5",
            "Spark6",
            "Spark7",
            "Spark8",
            "INJ3",
            "INJ4",
            "INJ5",
            "INJ6",
            "INJ7",
            "INJ8",
            "5VREF2",
            "DC1",
            "DC2"});
            this.button3.Location = new System.Drawing.Point(220, 6);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(100, 28);
            this.button3.Text = "加载配置";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.button13.Location = new System.Drawing.Point(326, 6);
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size(100, 28);
            this.button13.Text = "开始测试";
            this.button13.Click += new System.EventHandler(this.button13_Click);
            this.Test_textBox2.Location = new System.Drawing.Point(432, 9);
            this.Test_textBox2.Name = "Test_textBox2";
            this.Test_textBox2.Size = new System.Drawing.Size(100, 21);
            this.button1.Location = new System.Drawing.Point(538, 6);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 28);
            this.button1.Text = "失败";
            this.button1.Click += new System.EventHandler(this.button2_Click_1);
            this.checkBox3.Location = new System.Drawing.Point(220, 40);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(200, 24);
            this.checkBox3.Text = "保存历史记录";
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            this.textBox1.Location = new System.Drawing.Point(220, 70);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(540, 396);
            this.textBox1.Multiline = true;
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.Para_textBox1.Location = new System.Drawing.Point(6, 6);
            this.Para_textBox1.Name = "Para_textBox1";
            this.Para_textBox1.Size = new System.Drawing.Size(100, 21);
            this.Para_textBox2.Location = new System.Drawing.Point(116, 6);
            this.Para_textBox2.Name = "Para_textBox2";
            this.Para_textBox2.Size = new System.Drawing.Size(100, 21);
            this.Para_textBox3.Location = new System.Drawing.Point(226, 6);
            this.Para_textBox3.Name = "Para_textBox3";
            this.Para_textBox3.Size = new System.Drawing.Size(100, 21);
            this.Para_textBox4.Location = new System.Drawing.Point(336, 6);
            this.Para_textBox4.Name = "Para_textBox4";
            this.Para_textBox4.Size = new System.Drawing.Size(100, 21);
            this.Para_textBox5.Location = new System.Drawing.Point(446, 6);
            this.Para_textBox5.Name = "Para_textBox5";
            this.Para_textBox5.Size = new System.Drawing.Size(100, 21);
            this.TMR_textBox1.Location = new System.Drawing.Point(6, 36);
            this.TMR_textBox1.Name = "TMR_textBox1";
            this.TMR_textBox1.Size = new System.Drawing.Size(100, 21);
            this.TMR_textBox2.Location = new System.Drawing.Point(116, 36);
            this.TMR_textBox2.Name = "TMR_textBox2";
            this.TMR_textBox2.Size = new System.Drawing.Size(100, 21);
            this.TMR_textBox3.Location = new System.Drawing.Point(226, 36);
            this.TMR_textBox3.Name = "TMR_textBox3";
            this.TMR_textBox3.Size = new System.Drawing.Size(100, 21);
            this.O2AB_textBox1.Location = new System.Drawing.Point(6, 66);
            this.O2AB_textBox1.Name = "O2AB_textBox1";
            this.O2AB_textBox1.Size = new System.Drawing.Size(100, 21);
            this.O2AB_textBox2.Location = new System.Drawing.Point(116, 66);
            this.O2AB_textBox2.Name = "O2AB_textBox2";
            this.O2AB_textBox2.Size = new System.Drawing.Size(100, 21);
            this.O2AB_textBox3.Location = new System.Drawing.Point(226, 66);
            this.O2AB_textBox3.Name = "O2AB_textBox3";
            this.O2AB_textBox3.Size = new System.Drawing.Size(100, 21);
            this.CLT_textBox1.Location = new System.Drawing.Point(6, 96);
            this.CLT_textBox1.Name = "CLT_textBox1";
            this.CLT_textBox1.Size = new System.Drawing.Size(100, 21);
            this.CLT_textBox2.Location = new System.Drawing.Point(116, 96);
            this.CLT_textBox2.Name = "CLT_textBox2";
            this.CLT_textBox2.Size = new System.Drawing.Size(100, 21);
            this.CLT_textBox3.Location = new System.Drawing.Point(226, 96);
            this.CLT_textBox3.Name = "CLT_textBox3";
            this.CLT_textBox3.Size = new System.Drawing.Size(100, 21);
            this.MAT_textBox1.Location = new System.Drawing.Point(6, 126);
            this.MAT_textBox1.Name = "MAT_textBox1";
            this.MAT_textBox1.Size = new System.Drawing.Size(100, 21);
            this.MAT_textBox2.Location = new System.Drawing.Point(116, 126);
            this.MAT_textBox2.Name = "MAT_textBox2";
            this.MAT_textBox2.Size = new System.Drawing.Size(100, 21);
            this.MAT_textBox3.Location = new System.Drawing.Point(226, 126);
            this.MAT_textBox3.Name = "MAT_textBox3";
            this.MAT_textBox3.Size = new System.Drawing.Size(100, 21);
            this.textBox13.Location = new System.Drawing.Point(6, 156);
            this.textBox13.Name = "textBox13";
            this.textBox13.Size = new System.Drawing.Size(100, 21);
            this.textBox14.Location = new System.Drawing.Point(116, 156);
            this.textBox14.Name = "textBox14";
            this.textBox14.Size = new System.Drawing.Size(100, 21);
            this.textBox15.Location = new System.Drawing.Point(226, 156);
            this.textBox15.Name = "textBox15";
            this.textBox15.Size = new System.Drawing.Size(100, 21);
            this.SingleGears_checkBox.Location = new System.Drawing.Point(6, 186);
            this.SingleGears_checkBox.Name = "SingleGears_checkBox";
            this.SingleGears_checkBox.Size = new System.Drawing.Size(100, 24);
            this.SingleGears_checkBox.Text = "单档";
            this.checkBox10.Location = new System.Drawing.Point(116, 186);
            this.checkBox10.Name = "checkBox10";
            this.checkBox10.Size = new System.Drawing.Size(100, 24);
            this.checkBox10.Text = "ECU250K";
            this.checkBox4.Location = new System.Drawing.Point(226, 186);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(100, 24);
            this.checkBox4.Text = "限速";
            this.checkBox5.Location = new System.Drawing.Point(336, 186);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(100, 24);
            this.checkBox5.Text = "TPS/MAP";
            this.button2.Location = new System.Drawing.Point(6, 216);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 28);
            this.button2.Text = "模式00";
            this.button2.Click += new System.EventHandler(this.button2_Click_2);
            this.button5.Location = new System.Drawing.Point(116, 216);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(100, 28);
            this.button5.Text = "模式01";
            this.button5.Click += new System.EventHandler(this.button5_Click_1);
            this.button6.Location = new System.Drawing.Point(226, 216);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(100, 28);
            this.button6.Text = "模式02";
            this.button6.Click += new System.EventHandler(this.button6_Click_1);
            this.button9.Location = new System.Drawing.Point(336, 216);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(100, 28);
            this.button9.Text = "模式03";
            this.button9.Click += new System.EventHandler(this.button9_Click_1);
            this.button10.Location = new System.Drawing.Point(6, 250);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(100, 28);
            this.button10.Text = "启动台架";
            this.button10.Click += new System.EventHandler(this.button10_Click);
            this.button11.Location = new System.Drawing.Point(116, 250);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(100, 28);
            this.button11.Text = "读取数据";
            this.button11.Click += new System.EventHandler(this.button11_Click);
            this.button12.Location = new System.Drawing.Point(6, 284);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(100, 28);
            this.button12.Text = "设置输出";
            this.button12.Click += new System.EventHandler(this.button12_Click);
            this.textBox2.Location = new System.Drawing.Point(116, 287);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(100, 21);
            this.textBox4.Location = new System.Drawing.Point(226, 287);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(100, 21);
            this.button7.Location = new System.Drawing.Point(6, 6);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(100, 28);
            this.button7.Text = "S19文件1";
            this.button7.Click += new System.EventHandler(this.button7_Click);
            this.label33.Location = new System.Drawing.Point(116, 12);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(640, 20);
            this.button8.Location = new System.Drawing.Point(6, 40);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(100, 28);
            this.button8.Text = "S19文件2";
            this.button8.Click += new System.EventHandler(this.button8_Click);
            this.label34.Location = new System.Drawing.Point(116, 46);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(640, 20);
            this.checkBox9.Location = new System.Drawing.Point(6, 6);
            this.checkBox9.Name = "checkBox9";
            this.checkBox9.Size = new System.Drawing.Size(200, 24);
            this.checkBox9.Text = "手动输入";
            this.checkBox9.CheckedChanged += new System.EventHandler(this.checkBox9_Changed);
            this.textBox25.Location = new System.Drawing.Point(6, 36);
            this.textBox25.Name = "textBox25";
            this.textBox25.Size = new System.Drawing.Size(100, 21);
            this.textBox25.ReadOnly = true;
            this.textBox26.Location = new System.Drawing.Point(116, 36);
            this.textBox26.Name = "textBox26";
            this.textBox26.Size = new System.Drawing.Size(100, 21);
            this.textBox26.ReadOnly = true;
            this.button33.Location = new System.Drawing.Point(226, 33);
            this.button33.Name = "button33";
            this.button33.Size = new System.Drawing.Size(100, 28);
            this.button33.Text = "标定";
            this.button33.Click += new System.EventHandler(this.button33_Click);
            this.textBox27.Location = new System.Drawing.Point(336, 36);
            this.textBox27.Name = "textBox27";
            this.textBox27.Size = new System.Drawing.Size(100, 21);
            this.textBox27.ReadOnly = true;
            this.ClientSize = new System.Drawing.Size(800, 558);
            this.Controls.Add(this.button31);
            this.Controls.Add(this.button32);
            this.Controls.Add(this.tabControl1);
            this.Name = "Form4";
            this.Text = "ECU测试";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button button31;
        private System.Windows.Forms.Button button32;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button13;
        private System.Windows.Forms.TextBox Test_textBox2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox Para_textBox1;
        private System.Windows.Forms.TextBox Para_textBox2;
        private System.Windows.Forms.TextBox Para_textBox3;
        private System.Windows.Forms.TextBox Para_textBox4;
        private System.Windows.Forms.TextBox Para_textBox5;
        private System.Windows.Forms.TextBox TMR_textBox1;
        private System.Windows.Forms.TextBox TMR_textBox2;
        private System.Windows.Forms.TextBox TMR_textBox3;
        private System.Windows.Forms.TextBox O2AB_textBox1;
        private System.Windows.Forms.TextBox O2AB_textBox2;
        private System.Windows.Forms.TextBox O2AB_textBox3;
        private System.Windows.Forms.TextBox CLT_textBox1;
        private System.Windows.Forms.TextBox CLT_textBox2;
        private System.Windows.Forms.TextBox CLT_textBox3;
        private System.Windows.Forms.TextBox MAT_textBox1;
        private System.Windows.Forms.TextBox MAT_textBox2;
        private System.Windows.Forms.TextBox MAT_textBox3;
        private System.Windows.Forms.TextBox textBox13;
        private System.Windows.Forms.TextBox textBox14;
        private System.Windows.Forms.TextBox textBox15;
        private System.Windows.Forms.CheckBox SingleGears_checkBox;
        private System.Windows.Forms.CheckBox checkBox10;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.CheckBox checkBox9;
        private System.Windows.Forms.TextBox textBox25;
        private System.Windows.Forms.TextBox textBox26;
        private System.Windows.Forms.Button button33;
        private System.Windows.Forms.TextBox textBox27;
    }
}

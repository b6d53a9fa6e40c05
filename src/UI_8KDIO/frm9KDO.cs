/*
 * Monitors and configures one digital I/O module in the slot held by the passed CIO object, on a
 * form with DI, DO and watchdog tabs. The constructor builds one DI label and one DO checkbox per
 * channel from the module's channel counts. Load opens the port handle that every PAC_IO call
 * shares, removes tabs the module cannot use, and reads the power-on mode, power-on value and safe
 * value. Activated then runs a polling loop on the UI thread, pumping messages with DoEvents. The
 * loop refreshes the DO read-back, DI states, output-source title and watchdog status until
 * Closing clears runFlag. Button handlers write DO bits, watchdog settings, power-on and safe
 * values, and the DI low-pass filter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PACNET;
using System.Runtime.InteropServices;
namespace LANNOTRA
{
    public class frm9KDO : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TabControl tb;
        private System.Windows.Forms.TabPage tbDO;
        private System.Windows.Forms.Button btnSafeValue;
        private System.Windows.Forms.Button btnPowerOn;
        private System.Windows.Forms.RadioButton rdoSafe;
        private System.Windows.Forms.RadioButton rdoPWR;
        private System.Windows.Forms.RadioButton rdoDA;
        private System.Windows.Forms.TabPage tbWDT;
        private System.Windows.Forms.Button btnResetWDT;
        private System.Windows.Forms.CheckBox ckHostOK;
        private System.Windows.Forms.Button btnConfigWDT;
        private System.Windows.Forms.CheckBox ckOverWrite;
        private System.Windows.Forms.TextBox txtWDTTimeout;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox ckEnWDT;
        private System.Windows.Forms.TextBox txtSlot;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnPowerOnType;
        private System.Windows.Forms.ComboBox cboPowerOn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage tbDI;
        private System.Windows.Forms.Button btnLpf;
        private System.Windows.Forms.TextBox txtLpf;
        private System.Windows.Forms.Label lbDILpf;
        private System.Windows.Forms.Label lbReadDI;
        private System.Windows.Forms.Label lbDIHex;
        /// <summary>
        /// Native call that writes the module's power-on mode; this form passes the cboPowerOn
        /// index, 0 to 2.
        /// </summary>
        [DllImport("PACSDK.dll")]
        public static extern Boolean pac_SetModulePowerOnEnStatus(Int32 slot, Int16 enStatus);
        /// <summary>
        /// Native call that reads the power-on mode into enStatus and returns whether the read
        /// succeeded.
        /// </summary>
        [DllImport("PACSDK.dll")]
        public static extern Boolean pac_GetModulePowerOnEnStatus(Int32 slot, ref Int16 enStatus);
        private System.Windows.Forms.StatusBar sbar;
        private System.Windows.Forms.Label lbDIDeci;
        private System.Windows.Forms.Label lbDOBit;
        private System.Windows.Forms.Label lbSafeDeci;
        private System.Windows.Forms.Label lbPowerDeci;
        private System.Windows.Forms.Label lbSafeHex;
        private System.Windows.Forms.Label lbPowerHex;
        private System.Windows.Forms.Label lbSafe;
        private System.Windows.Forms.Label lbPowerOn;
        private System.Windows.Forms.Label lbDODeci;
        private System.Windows.Forms.Label lbDOHex;
        private System.Windows.Forms.Label lbDOStatus;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tb = new System.Windows.Forms.TabControl();
            this.tbDI = new System.Windows.Forms.TabPage();
            this.lbDIDeci = new System.Windows.Forms.Label();
            this.btnLpf = new System.Windows.Forms.Button();
            this.txtLpf = new System.Windows.Forms.TextBox();
            this.lbDILpf = new System.Windows.Forms.Label();
            this.lbReadDI = new System.Windows.Forms.Label();
            this.lbDIHex = new System.Windows.Forms.Label();
            this.tbDO = new System.Windows.Forms.TabPage();
            this.lbDOBit = new System.Windows.Forms.Label();
            this.lbSafeDeci = new System.Windows.Forms.Label();
            this.lbPowerDeci = new System.Windows.Forms.Label();
            this.lbSafeHex = new System.Windows.Forms.Label();
            this.lbPowerHex = new System.Windows.Forms.Label();
            this.lbSafe = new System.Windows.Forms.Label();
            this.lbPowerOn = new System.Windows.Forms.Label();
            this.lbDODeci = new System.Windows.Forms.Label();
            this.lbDOHex = new System.Windows.Forms.Label();
            this.lbDOStatus = new System.Windows.Forms.Label();
            this.btnSafeValue = new System.Windows.Forms.Button();
            this.btnPowerOn = new System.Windows.Forms.Button();
            this.rdoSafe = new System.Windows.Forms.RadioButton();
            this.rdoPWR = new System.Windows.Forms.RadioButton();
            this.rdoDA = new System.Windows.Forms.RadioButton();
            this.tbWDT = new System.Windows.Forms.TabPage();
            this.btnResetWDT = new System.Windows.Forms.Button();
            this.ckHostOK = new System.Windows.Forms.CheckBox();
            this.btnConfigWDT = new System.Windows.Forms.Button();
            this.ckOverWrite = new System.Windows.Forms.CheckBox();
            this.txtWDTTimeout = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.ckEnWDT = new System.Windows.Forms.CheckBox();
            this.txtSlot = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btnPowerOnType = new System.Windows.Forms.Button();
            this.cboPowerOn = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.sbar = new System.Windows.Forms.StatusBar();
            this.tb.SuspendLayout();
            this.tbDI.SuspendLayout();
            this.tbDO.SuspendLayout();
            this.tbWDT.SuspendLayout();
            this.SuspendLayout();
            // 
            // tb
            // 
            this.tb.Controls.Add(this.tbDI);
            this.tb.Controls.Add(this.tbDO);
            this.tb.Controls.Add(this.tbWDT);
            this.tb.Location = new System.Drawing.Point(3, 42);
            this.tb.Name = "tb";
            this.tb.SelectedIndex = 0;
            this.tb.Size = new System.Drawing.Size(646, 386);
            this.tb.TabIndex = 285;
            // 
            // tbDI
            // 
            this.tbDI.Controls.Add(this.lbDIDeci);
            this.tbDI.Controls.Add(this.btnLpf);
            this.tbDI.Controls.Add(this.txtLpf);
            this.tbDI.Controls.Add(this.lbDILpf);
            this.tbDI.Controls.Add(this.lbReadDI);
            this.tbDI.Controls.Add(this.lbDIHex);
            this.tbDI.Location = new System.Drawing.Point(4, 25);
            this.tbDI.Name = "tbDI";
            this.tbDI.Size = new System.Drawing.Size(638, 357);
            this.tbDI.Text = "DI";
            // 
            // lbDIDeci
            // 
            this.lbDIDeci.BackColor = System.Drawing.Color.DimGray;
            this.lbDIDeci.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbDIDeci.ForeColor = System.Drawing.Color.White;
            this.lbDIDeci.Location = new System.Drawing.Point(250, 45);
            this.lbDIDeci.Name = "lbDIDeci";
            this.lbDIDeci.Size = new System.Drawing.Size(111, 20);
            this.lbDIDeci.Text = "0";
            this.lbDIDeci.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnLpf
            // 
            this.btnLpf.Location = new System.Drawing.Point(250, 14);
            this.btnLpf.Name = "btnLpf";
            this.btnLpf.Size = new System.Drawing.Size(63, 21);
            this.btnLpf.TabIndex = 12;
            this.btnLpf.Text = "Set";
            this.btnLpf.Click += new System.EventHandler(this.btnLpf_Click);
            // 
            // txtLpf
            // 
            this.txtLpf.Location = new System.Drawing.Point(119, 13);
            this.txtLpf.Name = "txtLpf";
            this.txtLpf.Size = new System.Drawing.Size(111, 23);
            this.txtLpf.TabIndex = 11;
            // 
            // lbDILpf
            // 
            this.lbDILpf.Location = new System.Drawing.Point(3, 16);
            this.lbDILpf.Name = "lbDILpf";
            this.lbDILpf.Size = new System.Drawing.Size(110, 20);
            this.lbDILpf.Text = "Low Pass Filter";
            // 
            // lbReadDI
            // 
            this.lbReadDI.Location = new System.Drawing.Point(3, 45);
            this.lbReadDI.Name = "lbReadDI";
            this.lbReadDI.Size = new System.Drawing.Size(90, 20);
            this.lbReadDI.Text = "DI Value";
            // 
            // lbDIHex
            // 
            this.lbDIHex.BackColor = System.Drawing.Color.DimGray;
            this.lbDIHex.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            this.lbDIHex.ForeColor = System.Drawing.Color.White;
            this.lbDIHex.Location = new System.Drawing.Point(119, 45);
            this.lbDIHex.Name = "lbDIHex";
            this.lbDIHex.Size = new System.Drawing.Size(111, 20);
            this.lbDIHex.Text = "0";
            this.lbDIHex.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tbDO
            // 
            this.tbDO.Controls.Add(this.lbDOBit);
            this.tbDO.Controls.Add(this.lbSafeDeci);
            this.tbDO.Controls.Add(this.lbPowerDeci);
            this.tbDO.Controls.Add(this.lbSafeHex);
            this.tbDO.Controls.Add(this.lbPowerHex);
            this.tbDO.Controls.Add(this.lbSafe);
            this.tbDO.Controls.Add(this.lbPowerOn);
            this.tbDO.Controls.Add(this.lbDODeci);
            this.tbDO.Controls.Add(this.lbDOHex);
            this.tbDO.Controls.Add(this.lbDOStatus);
            this.tbDO.Controls.Add(this.btnSafeValue);
            this.tbDO.Controls.Add(this.btnPowerOn);
            this.tbDO.Controls.Add(this.rdoSafe);
            this.tbDO.Controls.Add(this.rdoPWR);
            this.tbDO.Controls.Add(this.rdoDA);
            this.tbDO.Location = new System.Drawing.Point(4, 25);
            this.tbDO.Name = "tbDO";
            this.tbDO.Size = new System.Drawing.Size(638, 357);
            this.tbDO.Text = "DO ";
            // 
            // lbDOBit
            // 
            this.lbDOBit.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbDOBit.Location = new System.Drawing.Point(1, 97);
            this.lbDOBit.Name = "lbDOBit";
            this.lbDOBit.Size = new System.Drawing.Size(113, 23);
            this.lbDOBit.Text = "DO Bit Status";
            // 
            // lbSafeDeci
            // 
            this.lbSafeDeci.BackColor = System.Drawing.Color.DimGray;
            this.lbSafeDeci.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lbSafeDeci.ForeColor = System.Drawing.Color.White;
            this.lbSafeDeci.Location = new System.Drawing.Point(295, 37);
            this.lbSafeDeci.Name = "lbSafeDeci";
            this.lbSafeDeci.Size = new System.Drawing.Size(126, 21);
            this.lbSafeDeci.Text = "0";
            this.lbSafeDeci.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbPowerDeci
            // 
            this.lbPowerDeci.BackColor = System.Drawing.Color.DimGray;
            this.lbPowerDeci.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lbPowerDeci.ForeColor = System.Drawing.Color.White;
            this.lbPowerDeci.Location = new System.Drawing.Point(295, 10);
            this.lbPowerDeci.Name = "lbPowerDeci";
            this.lbPowerDeci.Size = new System.Drawing.Size(126, 21);
            this.lbPowerDeci.Text = "0";
            this.lbPowerDeci.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbSafeHex
            // 
            this.lbSafeHex.BackColor = System.Drawing.Color.DimGray;
            this.lbSafeHex.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lbSafeHex.ForeColor = System.Drawing.Color.White;
            this.lbSafeHex.Location = new System.Drawing.Point(147, 37);
            this.lbSafeHex.Name = "lbSafeHex";
            this.lbSafeHex.Size = new System.Drawing.Size(129, 21);
            this.lbSafeHex.Text = "0x0";
            this.lbSafeHex.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbPowerHex
            // 
            this.lbPowerHex.BackColor = System.Drawing.Color.DimGray;
            this.lbPowerHex.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lbPowerHex.ForeColor = System.Drawing.Color.White;
            this.lbPowerHex.Location = new System.Drawing.Point(147, 10);
            this.lbPowerHex.Name = "lbPowerHex";
            this.lbPowerHex.Size = new System.Drawing.Size(129, 21);
            this.lbPowerHex.Text = "0x0";
            this.lbPowerHex.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbSafe
            // 
            this.lbSafe.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbSafe.Location = new System.Drawing.Point(3, 39);
            this.lbSafe.Name = "lbSafe";
            this.lbSafe.Size = new System.Drawing.Size(113, 20);
            this.lbSafe.Text = "Safe Value";
            // 
            // lbPowerOn
            // 
            this.lbPowerOn.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbPowerOn.Location = new System.Drawing.Point(3, 12);
            this.lbPowerOn.Name = "lbPowerOn";
            this.lbPowerOn.Size = new System.Drawing.Size(127, 18);
            this.lbPowerOn.Text = "Power On Value";
            // 
            // lbDODeci
            // 
            this.lbDODeci.BackColor = System.Drawing.Color.DimGray;
            this.lbDODeci.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lbDODeci.ForeColor = System.Drawing.Color.White;
            this.lbDODeci.Location = new System.Drawing.Point(295, 72);
            this.lbDODeci.Name = "lbDODeci";
            this.lbDODeci.Size = new System.Drawing.Size(126, 21);
            this.lbDODeci.Text = "0";
            this.lbDODeci.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbDOHex
            // 
            this.lbDOHex.BackColor = System.Drawing.Color.DimGray;
            this.lbDOHex.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lbDOHex.ForeColor = System.Drawing.Color.White;
            this.lbDOHex.Location = new System.Drawing.Point(147, 72);
            this.lbDOHex.Name = "lbDOHex";
            this.lbDOHex.Size = new System.Drawing.Size(129, 21);
            this.lbDOHex.Text = "0x0";
            this.lbDOHex.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbDOStatus
            // 
            this.lbDOStatus.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular);
            this.lbDOStatus.Location = new System.Drawing.Point(3, 72);
            this.lbDOStatus.Name = "lbDOStatus";
            this.lbDOStatus.Size = new System.Drawing.Size(113, 23);
            this.lbDOStatus.Text = "DO Value";
            // 
            // btnSafeValue
            // 
            this.btnSafeValue.Location = new System.Drawing.Point(15, 308);
            this.btnSafeValue.Name = "btnSafeValue";
            this.btnSafeValue.Size = new System.Drawing.Size(195, 21);
            this.btnSafeValue.TabIndex = 358;
            this.btnSafeValue.Tag = "1";
            this.btnSafeValue.Text = "Set DO As Safe Value";
            this.btnSafeValue.Click += new System.EventHandler(this.btnSafeValue_Click);
            // 
            // btnPowerOn
            // 
            this.btnPowerOn.Location = new System.Drawing.Point(15, 278);
            this.btnPowerOn.Name = "btnPowerOn";
            this.btnPowerOn.Size = new System.Drawing.Size(195, 21);
            this.btnPowerOn.TabIndex = 357;
            this.btnPowerOn.Tag = "0";
            this.btnPowerOn.Text = "Set DO As Power On Value";
            this.btnPowerOn.Click += new System.EventHandler(this.btnPowerOn_Click);
            // 
            // rdoSafe
            // 
            this.rdoSafe.Location = new System.Drawing.Point(477, 334);
            this.rdoSafe.Name = "rdoSafe";
            this.rdoSafe.Size = new System.Drawing.Size(168, 20);
            this.rdoSafe.TabIndex = 356;
            this.rdoSafe.TabStop = false;
            this.rdoSafe.Text = "Read Safe Value";
            this.rdoSafe.Visible = false;
            // 
            // rdoPWR
            // 
            this.rdoPWR.Location = new System.Drawing.Point(477, 308);
            this.rdoPWR.Name = "rdoPWR";
            this.rdoPWR.Size = new System.Drawing.Size(168, 20);
            this.rdoPWR.TabIndex = 355;
            this.rdoPWR.TabStop = false;
            this.rdoPWR.Text = "Read Power On Value";
            this.rdoPWR.Visible = false;
            // 
            // rdoDA
            // 
            this.rdoDA.Checked = true;
            this.rdoDA.Location = new System.Drawing.Point(477, 282);
            this.rdoDA.Name = "rdoDA";
            this.rdoDA.Size = new System.Drawing.Size(145, 20);
            this.rdoDA.TabIndex = 354;
            this.rdoDA.Text = "DO Read Back ";
            this.rdoDA.Visible = false;
            // 
            // tbWDT
            // 
            this.tbWDT.Controls.Add(this.btnResetWDT);
            this.tbWDT.Controls.Add(this.ckHostOK);
            this.tbWDT.Controls.Add(this.btnConfigWDT);
            this.tbWDT.Controls.Add(this.ckOverWrite);
            this.tbWDT.Controls.Add(this.txtWDTTimeout);
            this.tbWDT.Controls.Add(this.label6);
            this.tbWDT.Controls.Add(this.ckEnWDT);
            this.tbWDT.Location = new System.Drawing.Point(4, 25);
            this.tbWDT.Name = "tbWDT";
            this.tbWDT.Size = new System.Drawing.Size(638, 357);
            this.tbWDT.Text = "Watchdog Dog Timeout Setting";
            // 
            // btnResetWDT
            // 
            this.btnResetWDT.Location = new System.Drawing.Point(149, 158);
            this.btnResetWDT.Name = "btnResetWDT";
            this.btnResetWDT.Size = new System.Drawing.Size(158, 25);
            this.btnResetWDT.TabIndex = 247;
            this.btnResetWDT.Text = "Reset WDT Status";
            this.btnResetWDT.Click += new System.EventHandler(this.btnResetWDT_Click);
            // 
            // ckHostOK
            // 
            this.ckHostOK.Checked = true;
            this.ckHostOK.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckHostOK.Location = new System.Drawing.Point(18, 161);
            this.ckHostOK.Name = "ckHostOK";
            this.ckHostOK.Size = new System.Drawing.Size(114, 19);
            this.ckHostOK.TabIndex = 245;
            this.ckHostOK.Text = "Refresh WDT";
            // 
            // btnConfigWDT
            // 
            this.btnConfigWDT.Location = new System.Drawing.Point(339, 70);
            this.btnConfigWDT.Name = "btnConfigWDT";
            this.btnConfigWDT.Size = new System.Drawing.Size(158, 25);
            this.btnConfigWDT.TabIndex = 243;
            this.btnConfigWDT.Text = "Set WDT Configurations";
            this.btnConfigWDT.Click += new System.EventHandler(this.btnConfigWDT_Click);
            // 
            // ckOverWrite
            // 
            this.ckOverWrite.Location = new System.Drawing.Point(18, 76);
            this.ckOverWrite.Name = "ckOverWrite";
            this.ckOverWrite.Size = new System.Drawing.Size(315, 19);
            this.ckOverWrite.TabIndex = 242;
            this.ckOverWrite.Text = "Can OverWrite Output When  WDT Timeout";
            // 
            // txtWDTTimeout
            // 
            this.txtWDTTimeout.Location = new System.Drawing.Point(335, 18);
            this.txtWDTTimeout.Name = "txtWDTTimeout";
            this.txtWDTTimeout.Size = new System.Drawing.Size(89, 23);
            this.txtWDTTimeout.TabIndex = 241;
            this.txtWDTTimeout.Text = "8";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(149, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(192, 18);
            this.label6.Text = "WDT Timeout  0 ~ 16.7 sec";
            // 
            // ckEnWDT
            // 
            this.ckEnWDT.Location = new System.Drawing.Point(18, 22);
            this.ckEnWDT.Name = "ckEnWDT";
            this.ckEnWDT.Size = new System.Drawing.Size(114, 19);
            this.ckEnWDT.TabIndex = 240;
            this.ckEnWDT.Text = "Enable WDT";
            // 
            // txtSlot
            // 
            this.txtSlot.Location = new System.Drawing.Point(58, 8);
            this.txtSlot.Name = "txtSlot";
            this.txtSlot.Size = new System.Drawing.Size(74, 23);
            this.txtSlot.TabIndex = 284;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(7, 9);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(45, 18);
            this.label8.Text = "Slot";
            // 
            // btnPowerOnType
            // 
            this.btnPowerOnType.Location = new System.Drawing.Point(562, 8);
            this.btnPowerOnType.Name = "btnPowerOnType";
            this.btnPowerOnType.Size = new System.Drawing.Size(67, 26);
            this.btnPowerOnType.TabIndex = 283;
            this.btnPowerOnType.Text = "Set";
            this.btnPowerOnType.Click += new System.EventHandler(this.btnPowerOnType_Click);
            // 
            // cboPowerOn
            // 
            this.cboPowerOn.Items.Add("Disable Power ON Value");
            this.cboPowerOn.Items.Add("Power ON as Power ON Value");
            this.cboPowerOn.Items.Add("Retentive ( Last Output )");
            this.cboPowerOn.Location = new System.Drawing.Point(312, 9);
            this.cboPowerOn.Name = "cboPowerOn";
            this.cboPowerOn.Size = new System.Drawing.Size(244, 23);
            this.cboPowerOn.TabIndex = 282;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(171, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(126, 19);
            this.label2.Text = "Power On Setting";
            this.label2.Visible = false;
            // 
            // sbar
            // 
            this.sbar.Location = new System.Drawing.Point(0, 431);
            this.sbar.Name = "sbar";
            this.sbar.Size = new System.Drawing.Size(652, 24);
            this.sbar.Text = "statusBar1";
            // 
            // frm9KDO
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(652, 455);
            this.Controls.Add(this.sbar);
            this.Controls.Add(this.tb);
            this.Controls.Add(this.txtSlot);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.btnPowerOnType);
            this.Controls.Add(this.cboPowerOn);
            this.Controls.Add(this.label2);
            this.Name = "frm9KDO";
            this.Text = "frm9KDO";
            this.Load += new System.EventHandler(this.frm9KDO_Load);
            this.Activated += new System.EventHandler(this.frm9KDO_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frm9KDO_Closing);
            this.tb.ResumeLayout(false);
            this.tbDI.ResumeLayout(false);
            this.tbDO.ResumeLayout(false);
            this.tbWDT.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Keeps RunMonitor looping; Activated sets it and Closing clears it.
        /// </summary>
        bool runFlag = false;
        /// <summary>
        /// Set by InitDI when the module reports a DI low-pass filter.
        /// </summary>
        bool hasLPF = false;
        /// <summary>
        /// Static, so it is shared by every instance of this form; the constructor copies it from
        /// io.slotLocate.
        /// </summary>
        static Int16 slotIndex = 0;
        /// <summary>
        /// Builds the per-channel controls before Load runs; each Init method is only called for a
        /// nonzero channel count, so their zero-count branches are not reached from here.
        /// </summary>
        public frm9KDO(CIO io)
        {
            InitializeComponent();
            gIO = io;
            slotIndex = io.slotLocate;
            if (gIO.module.diCh > 0) InitDI(gIO.module.diCh);
            if (gIO.module.doCh > 0) InitDO(gIO.module.doCh);

        }
        private Label[] lbDI;
        /// <summary>
        /// One byte per DO channel, 0 or 1; ReadDIO replaces it on every poll and DOButtonHandler
        /// toggles one entry of it.
        /// </summary>
        byte[] doBit;
        private CheckBox[] btnDO;
        /// <summary>
        /// Static, like slotIndex, so the last constructed form's module is the one every instance
        /// uses.
        /// </summary>
        private static CIO gIO;
        /// <summary>
        /// Opened in Load and closed in Closing; every PAC_IO call in this form passes it.
        /// </summary>
        IntPtr hPort=IntPtr.Zero;
        private void InitDI(int diCh)
        {
            Int16 lpfSwitch = 0;
            try
            {
                // Pixel layout for the DI labels: the label size, the horizontal gap, and the
                // vertical step between rows of eight.
                int width, height, between, heightBetweenLines;
                width = 40; height = 18; between = 15; heightBetweenLines = 25;

                lbDI = new Label[diCh];

                if (diCh == 0)
                {
                    lbReadDI.Visible = false;
                    lbDIHex.Visible = false;
                    lbDILpf.Visible = false;
                    txtLpf.Visible = false;
                    btnLpf.Visible = false;
                    return;
                }


                // The filter controls are shown only when the module reports the feature, and the
                // box is preloaded with the module's current filter value.
                if (Platform.Has_DI_LPF(slotIndex) > 0)
                {
                    hasLPF = true;
                    txtLpf.Visible = true;
                    btnLpf.Visible = true;
                    lbDILpf.Visible = true;
                    Platform.Read_DI_LPF_Switch(slotIndex, ref lpfSwitch);
                    Int16 v = 0;
                    Platform.Read_DI_LPF(slotIndex, ref v);
                    txtLpf.Text = v.ToString();
                }
                else
                {
                    lbDILpf.Visible = false;
                    txtLpf.Visible = false;
                    btnLpf.Visible = false;
                }

                // Lays the labels out eight per row under lbDIHex; for j = 10 that gives column 2
                // at x = 20 + 2 * (40 + 15) = 130, and row 1 at y = 45 + 20 + 10 + 25 = 100.
                for (int j = 0; j < diCh; j++)
                {
                    lbDI[j] = new Label();
                    lbDI[j].Width = width;
                    lbDI[j].Height = height;
                    lbDI[j].Name = "DI" + j;
                    lbDI[j].Text = "CH:"+j;
                    lbDI[j].ForeColor = Color.White;
                    lbDI[j].BackColor = Color.DarkGreen;
                    this.tbDI.Controls.Add(lbDI[j]);
                    lbDI[j].Location = new Point(20 + (j % 8 * (lbDI[j].Width + between)), lbDIHex.Top + lbDIHex.Height + 10 + (j / 8) * heightBetweenLines);

                }
            }
            catch (Exception E)
            {
                // Errors are reported through EventCenter instead of being rethrown, so the form
                // still opens with whatever controls were built.
                EventCenter.Raise(E.Message, "InitDI failed ");
            }
        }

        private void InitDO(int doCh)
        {
            try
            {
                int width, between, height, heightBetweenLines;
                width = 45; between = 15; height = 22; heightBetweenLines = 28;

                // The arrays are sized even when doCh is 0, so later loops over doCh see empty
                // arrays.
                doBit = new byte[doCh];
                btnDO = new CheckBox[doCh];
                if (doCh == 0)
                {
                    lbDOHex.Visible = false;
                    return;
                }

                for (int j = 0; j < doCh; j++)
                {
                    btnDO[j] = new CheckBox();
                    btnDO[j].Width = width;
                    btnDO[j].Height = height;
                    btnDO[j].Name = "DO" + j;
                    btnDO[j].Text = j.ToString();
                    btnDO[j].ForeColor = Color.Black;
                    // Same eight-per-row grid under lbDOBit; for j = 10, x = 20 + 2 * (45 + 15) =
                    // 140 and y = 97 + 23 + 10 + 28 = 158.
                    btnDO[j].Location = new Point(20 + (j % 8 * (btnDO[j].Width + between)), lbDOBit.Top + lbDOBit.Height + 10 + (j / 8) * heightBetweenLines);
                    btnDO[j].Click += new EventHandler(this.DOButtonHandler);
                    this.tbDO.Controls.Add(btnDO[j]);
                }
                // Moves the two value buttons below the last checkbox row; with 16 channels the
                // last box is at top 158, so btnPowerOn.Top = 158 + 22 + 40 = 220 and
                // btnSafeValue.Top = 220 + 21 + 20 = 261.
                btnPowerOn.Top = btnDO[gIO.module.doCh - 1].Top + btnDO[gIO.module.doCh - 1].Height + 40;
                btnSafeValue.Top = btnPowerOn.Top + btnPowerOn.Height+20;
            }
            catch (Exception E)
            {
                EventCenter.Raise(E.Message, "InitDO failed ");
            }
        }
        /// <summary>
        /// Takes the channel from the checkbox name "DO" + j by dropping the first two characters,
        /// flips that bit, packs all bits with BitToLong and writes every channel at once. Because
        /// doBit comes from the latest read-back, the toggle is relative to the module's actual
        /// output.
        /// </summary>
        void DOButtonHandler(object sender, EventArgs e)
        {
            short bit = 0;
            UInt32 lValue;
            bit = Convert.ToInt16(((CheckBox)sender).Name.Substring(2));

            doBit[bit] = (byte)(1 - doBit[bit]);

            //write DO out
            lValue = Utility.BitToLong(doBit, gIO.module.doCh);
            PACNET.PAC_IO.WriteDO(hPort, slotIndex, gIO.module.doCh, lValue);

        }
        private void frm9KDO_Load(object sender, System.EventArgs e)
        {
            txtSlot.Text = slotIndex.ToString();
            this.Text  = gIO.module.ID;
            hPort=PACNET.UART.Open("");

            // With no DO channels, removing index 1 twice drops the DO tab and then the watchdog
            // tab, which has shifted into index 1, leaving only DI.
            if (gIO.module.doCh == 0)
            {
                tb.TabPages.RemoveAt(1);
                tb.TabPages.RemoveAt(1);
                cboPowerOn.Visible = false;
                btnPowerOnType.Visible = false;
            }
            else
            {
                if (gIO.module.diCh == 0)
                {
                    tb.TabPages.RemoveAt(0);
                }
                GetPowerONEn();
                LoadPO();
                LoadSafe();
            }
        }
        /// <summary>
        /// RunMonitor does not return until runFlag is cleared, so this handler stays on the stack
        /// while the form is open.
        /// </summary>
        private void frm9KDO_Activated(object sender, System.EventArgs e)
        {
            runFlag = true;
            RunMonitor();
        }
        void RunMonitor()
        {
            while (runFlag)
            {
                ReadDIO();
                if (gIO.module.doCh > 0)
                {
                    GetLastOutputStatus();
                    if (ckHostOK.Checked)
                    {
                        PACNET.PAC_IO.RefreshModuleWDT(hPort, slotIndex);
                    }
                }
                // Each poll sleeps about 10 ms and then lets queued UI events, including clicks
                // and Closing, run through DoEvents.
                System.Threading.Thread.Sleep(10);
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Replaces the form title, which Load set to the module ID, with a text for the reported
        /// output source; any value other than 0, 1 or 2 gets the last text.
        /// </summary>
        void GetLastOutputStatus()
        {

            Int16 mode;
            mode=PACNET.PAC_IO.GetModuleLastOutputSource(hPort, slotIndex);

            switch (mode)
            {
                case 0:
                    this.Text = "Power Up as Power On Disable ";
                    break;
                case 1:
                    this.Text = "Power Up as Power On Value ";
                    break;
                case 2:
                    this.Text = "Power Up as Safe Value  ";
                    break;
                default:
                    this.Text = "Power Up as Noraml DO ";
                    break;
            }

            {
                // Shows the watchdog timeout state in the status bar and clears the text when
                // there is no timeout.
                Boolean isWDTTimeOut  = PACNET.PAC_IO.GetModuleWDTStatus(hPort, slotIndex);
                if (isWDTTimeOut == false) sbar.Text = ""; else sbar.Text = "WDT Timeout";
            }
        }
        void ReadDIO()
        {
            UInt32 lValue = 0;
            UInt32 diValue = 0;
            Byte[] bitArray = new Byte[gIO.module.doCh];
            Byte[] diArray = new Byte[gIO.module.diCh];
            if (gIO.module.doCh > 0)
            {
                PACNET.PAC_IO.ReadDO(hPort, slotIndex, gIO.module.doCh, ref lValue);
                bitArray = Utility.ToBitArray(lValue, gIO.module.doCh);
                doBit = bitArray;
                // The X8 format plus "h" (e.g. 5 gives "00000005h") is what the power-on and safe
                // value handlers parse back with Substring(0, 8) in base 16.
                lbDOHex.Text = String.Format("{0:X8}h", lValue);
                lbDODeci.Text = String.Format("{0}", lValue);
                for (int j = 0; j < gIO.module.doCh; j++)
                {
                    if (bitArray[j] == 1)
                        btnDO[j].Checked = true;
                    else
                        btnDO[j].Checked = false;
                }
                // In retentive mode, index 2, the power-on value is re-read on every poll and
                // shown again.
                if (cboPowerOn.SelectedIndex == 2)
                    LoadPO();
            }

            if (gIO.module.diCh > 0)
            {
                PACNET.PAC_IO.ReadDI(hPort, slotIndex, gIO.module.diCh, ref diValue);
                diArray = Utility.ToBitArray(diValue, gIO.module.diCh);
                lbDIHex.Text = String.Format("{0:X8}h", diValue);
                // D10 pads the decimal DI value to ten digits, e.g. 5 becomes "0000000005".
                lbDIDeci.Text = String.Format("{0:D10}", diValue);
                for (int j = 0; j < gIO.module.diCh; j++)
                {
                    if (diArray[j] == 1)
                    {
                        lbDI[j].ForeColor = Color.Black;
                        lbDI[j].BackColor = Color.FromArgb(128, 255, 128);
                    }
                    else
                    {
                        lbDI[j].ForeColor = Color.White;
                        lbDI[j].BackColor = Color.Black;
                    }
                }
            }
        }
        /// <summary>
        /// The port is closed before runFlag is cleared; the loop only sees the flag when the
        /// current iteration reaches its while check.
        /// </summary>
        private void frm9KDO_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            PACNET.UART.Close(hPort);

            runFlag = false;
        }
        private void btnConfigWDT_Click(object sender, System.EventArgs e)
        {
            Int32 um;
            Int32 wt;
            Int32 en;

            if (ckEnWDT.Checked == true) en = 1; else en = 0;
            if (ckOverWrite.Checked==true )um = 1; else um = 0;
            // Int16.Parse throws on text that is not a number or is outside the Int16 range; the
            // result is widened into the Int32 that SetModuleWDTConfig takes.
            wt = Int16.Parse(txtWDTTimeout.Text);

            PACNET.PAC_IO.SetModuleWDTConfig(hPort, gIO.slotLocate, (Int16)en, wt, um);

        }
        private void btnSafeValue_Click(object sender, System.EventArgs e)
        {
             // Stores the DO value last shown by the poll as the safe value, then reads it back
             // into the labels.
             PACNET.PAC_IO.WriteModuleSafeValueDO(hPort, gIO.slotLocate, gIO.module.doCh, Convert.ToUInt32(lbDOHex.Text.Substring(0, 8), 16));
            LoadSafe();
        }
        void LoadPO()
        {
            UInt32 lValue = 0;
            PACNET.PAC_IO.ReadModulePowerOnValueDO(hPort, gIO.slotLocate, gIO.module.doCh, ref lValue);
            lbPowerDeci.Text = lValue.ToString();
            lbPowerHex.Text = lValue.ToString("X8") + "h";
        }
        void LoadSafe()
        {
            UInt32 lValue = 0;
            PACNET.PAC_IO.ReadModuleSafeValueDO(hPort, gIO.slotLocate, gIO.module.doCh, ref lValue);
            lbSafeDeci.Text = lValue.ToString();
            lbSafeHex.Text = lValue.ToString("X8") + "h";
        }

        private void btnResetWDT_Click(object sender, System.EventArgs e)
        {
            PACNET.PAC_IO.ResetModuleWDT(hPort, gIO.slotLocate);
        }
        /// <summary>
        /// Convert.ToInt16 throws on non-numeric text; the cast to UInt16 turns negatives into
        /// large values (-1 becomes 65535). The read-back shows the value the module actually
        /// holds.
        /// </summary>
        private void btnLpf_Click(object sender, System.EventArgs e)
        {
            Int16 v = 0;
            v = Convert.ToInt16(txtLpf.Text);
            Platform.Set_DI_LPF(slotIndex, (UInt16)v);
            v = 0;
            Platform.Read_DI_LPF(slotIndex, ref v);
            txtLpf.Text = v.ToString();
        }
        private void btnPowerOn_Click(object sender, System.EventArgs e)
        {
            //write DO out
          PACNET.PAC_IO.WriteModulePowerOnValueDO(hPort, gIO.slotLocate, gIO.module.doCh, Convert.ToUInt32(lbDOHex.Text.Substring(0,8), 16));
            LoadPO();
        }
        /// <summary>
        /// For index 1 or 2 the current DO read-back is first stored as the power-on value. The
        /// mode is then written and re-read so the combo and button match the module. With no item
        /// selected, SelectedIndex is -1 and that value is written.
        /// </summary>
        private void btnPowerOnType_Click(object sender, System.EventArgs e)
        {
            if (cboPowerOn.SelectedIndex > 0)
            {
                PACNET.PAC_IO.WriteModulePowerOnValueDO(hPort, gIO.slotLocate, gIO.module.doCh, Convert.ToUInt32(lbDOHex.Text.Substring(0, 8), 16));
                LoadPO();
            }
            pac_SetModulePowerOnEnStatus(slotIndex, (Int16)cboPowerOn.SelectedIndex);
            GetPowerONEn();

        }
        /// <summary>
        /// A stored mode above 2 is reset to 0 and written back so it fits the three combo items.
        /// Retentive mode disables the power-on button, and a failed read leaves the combo and
        /// button unchanged.
        /// </summary>
        void GetPowerONEn()
        {
            Boolean result = false;
            Int16 enStatus = 0;
            result = pac_GetModulePowerOnEnStatus(slotIndex, ref enStatus);
            if (result)
            {
                if (enStatus > 2)
                {
                    enStatus = 0;
                    pac_SetModulePowerOnEnStatus(slotIndex, enStatus);
                }
                cboPowerOn.SelectedIndex = enStatus;
                if (enStatus == 2) btnPowerOn.Enabled = false; else btnPowerOn.Enabled = true;
            }
        }
    }
}

/*
 * Builds a window that shows and drives the digital inputs and outputs of one I/O module at a
 * slot. The constructor stores the CIO and its slot, then creates one label per input channel and
 * one checkbox per output channel, eight per row, hiding the DI or DO area when its count is zero.
 * A timer ticking every 10 ms reads the output and input words through Platform, shows them in hex
 * and recolours the labels and checkboxes. Clicking an output checkbox toggles its entry in doBit
 * and writes the whole word back. If the slot reports a low-pass filter, its value is shown and
 * can be set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOTRA
{
	/// <summary>
	/// Summary description for frm8KDIO.
	/// </summary>
	public class frm8KDIO : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lbReadDI;
		private System.Windows.Forms.Label lbDIValue;
		private System.Windows.Forms.Label lbDOValue;
		private System.Windows.Forms.Label lbReadDO;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label lbDILpf;
		private System.Windows.Forms.TextBox txtLpf;
		private System.Windows.Forms.Button btnLpf;
		/// <summary>
		/// Copied from io.slotLocate in the constructor and passed as the slot to every Platform
		/// call.
		/// </summary>
		private static short slotIndex=0;
		private System.Windows.Forms.CheckBox[] btnDO;
		private System.Windows.Forms.Label [] lbDI;
		/// <summary>
		/// One 0/1 entry per output channel; each tick replaces it with the read-back bits, so a
		/// click toggles from the last polled state.
		/// </summary>
		private byte[] doBit;
		private static CIO gIO;
		private System.ComponentModel.IContainer components = null;
		private bool hasLPF=false;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		public frm8KDIO(CIO io)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// gIO and slotIndex must be set first because InitDI and InitDO read gIO.module, and
			// InitDI queries the filter for slotIndex.
			gIO=io;
			slotIndex=io.slotLocate;
			InitDI(gIO.module.diCh);
			InitDO(gIO.module.doCh);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm8KDIO));
			this.lbReadDI = new System.Windows.Forms.Label();
			this.lbDIValue = new System.Windows.Forms.Label();
			this.lbDOValue = new System.Windows.Forms.Label();
			this.lbReadDO = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer();
			this.lbDILpf = new System.Windows.Forms.Label();
			this.txtLpf = new System.Windows.Forms.TextBox();
			this.btnLpf = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lbReadDI
			// 
			this.lbReadDI.Location = new System.Drawing.Point(21, 210);
			this.lbReadDI.Name = "lbReadDI";
			this.lbReadDI.Size = new System.Drawing.Size(67, 20);
			this.lbReadDI.Text = "DI Value";
			// 
			// lbDIValue
			// 
			this.lbDIValue.BackColor = System.Drawing.Color.DimGray;
			this.lbDIValue.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lbDIValue.ForeColor = System.Drawing.Color.White;
			this.lbDIValue.Location = new System.Drawing.Point(94, 210);
			this.lbDIValue.Name = "lbDIValue";
			this.lbDIValue.Size = new System.Drawing.Size(112, 20);
			this.lbDIValue.Text = "0";
			this.lbDIValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbDOValue
			// 
			this.lbDOValue.BackColor = System.Drawing.Color.DimGray;
			this.lbDOValue.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
			this.lbDOValue.ForeColor = System.Drawing.Color.White;
			this.lbDOValue.Location = new System.Drawing.Point(94, 27);
			this.lbDOValue.Name = "lbDOValue";
			this.lbDOValue.Size = new System.Drawing.Size(112, 20);
			this.lbDOValue.Text = "0";
			this.lbDOValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lbReadDO
			// 
			this.lbReadDO.Location = new System.Drawing.Point(22, 27);
			this.lbReadDO.Name = "lbReadDO";
			this.lbReadDO.Size = new System.Drawing.Size(72, 20);
			this.lbReadDO.Text = "DO Value";
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// lbDILpf
			// 
			this.lbDILpf.Location = new System.Drawing.Point(230, 210);
			this.lbDILpf.Name = "lbDILpf";
			this.lbDILpf.Size = new System.Drawing.Size(95, 20);
			this.lbDILpf.Text = "Low Pass Filter";
			// 
			// txtLpf
			// 
			this.txtLpf.Location = new System.Drawing.Point(331, 207);
			this.txtLpf.Name = "txtLpf";
			this.txtLpf.Size = new System.Drawing.Size(111, 23);
			this.txtLpf.TabIndex = 6;
			// 
			// btnLpf
			// 
			this.btnLpf.Location = new System.Drawing.Point(462, 208);
			this.btnLpf.Name = "btnLpf";
			this.btnLpf.Size = new System.Drawing.Size(63, 21);
			this.btnLpf.TabIndex = 7;
			this.btnLpf.Text = "Set";
			this.btnLpf.Click += new System.EventHandler(this.btnLpf_Click);
			// 
			// frm8KDIO
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(638, 455);
			this.Controls.Add(this.btnLpf);
			this.Controls.Add(this.txtLpf);
			this.Controls.Add(this.lbDILpf);
			this.Controls.Add(this.lbReadDI);
			this.Controls.Add(this.lbDIValue);
			this.Controls.Add(this.lbDOValue);
			this.Controls.Add(this.lbReadDO);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "frm8KDIO";
			this.Text = "frm8KDIO";
			this.Load += new System.EventHandler(this.frm8KDIO_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frm8KDIO_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		private void InitDI(int diCh)
		{			
			short lpfSwitch = 0;
			try
			{
				int iWidth, iBetween, iHeight, iHeightBetweenLines, iEach;
				iWidth = 40;  // Each label width
				iBetween = 15; // Between width
				iHeight = 18;   // Each label height
				iHeightBetweenLines = 25;
				// Allocate Memory for labels
				lbDI = new Label[diCh];
				// With no input channels the whole DI row, filter controls included, is hidden and
				// no labels are made.
				if (diCh == 0)
				{
					this.lbReadDI.Visible = false;
					this.lbDIValue.Visible = false;
					this.lbDILpf.Visible = false;
					this.txtLpf.Visible = false;
					this.btnLpf.Visible = false;
				}
				else
				{
					// With no outputs the DI row moves to the top-left so no empty DO area is left
					// above it.
					if (gIO.module.doCh == 0)
					{
						this.lbReadDI.Location = new System.Drawing.Point(7, 9);
						this.lbDIValue.Location = new System.Drawing.Point(79, 9);
					}
					// Has Low Pass Filter
					if (Platform.Has_DI_LPF(slotIndex) > 0)
					{
						this.hasLPF = true;
						this.txtLpf.Visible = true;
						this.btnLpf.Visible = true;
						this.lbDILpf.Visible = true;
						// Filter controls are chained left to right: 20 px after the value label,
						// then 10 px gaps.
						this.lbDILpf.Location = new System.Drawing.Point(this.lbDIValue.Left + this.lbDIValue.Width + 20, this.lbDIValue.Top);
						this.txtLpf.Location = new System.Drawing.Point(this.lbDILpf.Left + this.lbDILpf.Width + 10, this.lbDILpf.Top);
						this.btnLpf.Location = new System.Drawing.Point(this.txtLpf.Left + this.txtLpf.Width + 10, this.lbDILpf.Top);
						Platform.Read_DI_LPF_Switch(slotIndex, ref lpfSwitch);
						short val = 0;
						Platform.Read_DI_LPF(slotIndex, ref val);
						this.txtLpf.Text = val.ToString(); 
						// The Set button is enabled only when the filter switch reads 0.
						if (lpfSwitch == 0)
						{
							this.btnLpf.Enabled = true;
						}
						else
						{
							this.btnLpf.Enabled = false;
						}
					}
					else
					{
						this.lbDILpf.Visible = false;
						this.txtLpf.Visible = false;
						this.btnLpf.Visible = false;
					}
					// [ Init Label ]
					for (iEach = 0; iEach < diCh; iEach++)
					{
						lbDI[iEach] = new Label();
						// Set Label properties
						lbDI[iEach].Width = iWidth;
						lbDI[iEach].Height = iHeight;
						lbDI[iEach].Name = "DI" + iEach.ToString();
						lbDI[iEach].Text = "CH:" + iEach.ToString();
						lbDI[iEach].ForeColor = System.Drawing.Color.White;
						lbDI[iEach].BackColor = System.Drawing.Color.DarkGreen;
						// Set Label location
						lbDI[iEach].Location = new Point(20 + (iEach % 8) * (lbDI[iEach].Width + iBetween),
							(this.lbDIValue.Top + this.lbDIValue.Height + 10) + ((iEach / 8 ) * iHeightBetweenLines));
						this.Controls.Add(this.lbDI[iEach]);
					} // end of for (iEach = 0; iEach < diCh; iEach++) 
				}
			}
			catch (Exception ex)
			{
				// Errors are only reported, so the form stays open with whatever controls were
				// created before the failure.
				EventCenter.Raise(ex.Message,"InitDI failed ");
			}
		}

		private void InitDO(int doCh)
		{			
			try
			{
				int Width = 45;  // Each button width
				int Between = 15; // Between width
				int Height = 22;
				int HeightBetweenLines = 28;
				// Both arrays match the output count, so the timer and click handler index them by
				// channel.
				this.doBit = new byte[doCh];
				btnDO = new CheckBox[doCh];
				if (doCh == 0)
				{
					this.lbDOValue.Visible = false;
					this.lbReadDO.Visible = false;
				}
				else
				{
					for (int iEach = 0; iEach < doCh; iEach++)
					{
						btnDO[iEach] = new CheckBox();
						btnDO[iEach].Width = Width;
						btnDO[iEach].Height = Height;
						// DOButtonHandler gets the channel from the digits after this two-letter
						// prefix, so the name format must stay "DO" plus the index.
						btnDO[iEach].Name = "DO" + iEach.ToString();
						btnDO[iEach].Text = iEach.ToString();
						btnDO[iEach].ForeColor = System.Drawing.Color.Black;
						// Channel 10 gets x = 20 + 2*(45+15) = 140 and y = 27 + 20 + 10 + 1*28 =
						// 85.
						btnDO[iEach].Location = new Point(20 + (iEach % 8) * (btnDO[iEach].Width + Between),
							this.lbDOValue.Top + this.lbDOValue.Height + 10 +
							((iEach / 8) * HeightBetweenLines));
						btnDO[iEach].Click += new System.EventHandler(this.DOButtonHandler);
						this.Controls.Add(this.btnDO[iEach]);
					} // end of for (iEach = 0; iEach < doCh; iEach++)
				}
			}
			catch (Exception ex)
			{
				EventCenter.Raise(ex.Message,"InitDO failed ");
			}
		}
		/// <summary>
		/// Summary description for DOButtonHandler.
		/// </summary>
		private void DOButtonHandler(object sender, System.EventArgs e)
		{
			short nCh=0;
			// For example "DO12".Substring(2) gives "12", which selects channel 12.
			nCh=Convert.ToInt16(((System.Windows.Forms.CheckBox)sender).Name.Substring(2));

			// 1 - bit flips 0 to 1 and 1 to 0.
			doBit[nCh] = (byte)(1 - doBit[nCh]);
			uint sum=Utility.BitToLong(this.doBit, gIO.module.doCh);
			Platform.i8KWriteDO(slotIndex, gIO.module.doCh, sum);
		}
		/// <summary>
		/// Summary description for ClearCntHandler.
		/// </summary>
		private void ClearCntHandler(object sender, System.EventArgs e)
		{
			short clearSlot=0;
			// Substring(0) is the whole name, so the button name itself must be the number passed
			// as the second Clear_DI_Cnt argument.
			clearSlot=Convert.ToInt16(((System.Windows.Forms.Button)sender).Name.Substring(0));
			Platform.Clear_DI_Cnt( slotIndex, clearSlot);
		} // end of private void ClearCntHandler(object sender, System.EventArgs e)


		private void frm8KDIO_Load(object sender, System.EventArgs e)
		{
			timer1.Enabled=true;
			// The timer polls every 10 ms while the form is open.
			timer1.Interval = 10;
			
			this.Text = "I-" + gIO.module.ID + " at slot "+slotIndex.ToString();

			// Registers the form with EventCenter under the module ID and its window handle.
			EventCenter.ActivatedEvent(ID, this.Handle);
		}

		public string ID
		{
			get
			{
				return gIO.module.ID;
			}
		}
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			uint valuesDO=0;
			uint valuesDI=0;
			byte [] bitArray=new byte[gIO.module.doCh];
			byte [] diArray=new byte[gIO.module.diCh];
			if(gIO.module.doCh > 0)
			{	
				valuesDO=Platform.i8KReadDO(slotIndex);
				bitArray=Utility.ToBitArray(valuesDO,gIO.module.doCh);
				// Keeping the read-back bits means the next click toggles what the module
				// reported.
				this.doBit=bitArray;
				// The output word prints as eight hex digits plus "h", e.g. 5 gives "00000005h";
				// the input word below has no suffix.
				this.lbDOValue.Text=string.Format("{0:X8}h",valuesDO);	
				for(int i=0; i<gIO.module.doCh;i++)
				{
					// Setting Checked from code raises no Click, so this refresh does not re-enter
					// DOButtonHandler.
					if(bitArray[i]==1)
						btnDO[i].Checked=true;
					else
						btnDO[i].Checked=false;
				}
			}
			if(gIO.module.diCh > 0)
			{	
				valuesDI=Platform.i8KDI(slotIndex, gIO.module.diCh);
				diArray=Utility.ToBitArray(valuesDI,gIO.module.diCh);
				this.lbDIValue.Text=string.Format("{0:X8}",valuesDI);
				for(int i=0; i<gIO.module.diCh;i++)
				{
					if(diArray[i]==1)
					{
						// An input that is on shows black text on light green; an input that is
						// off shows white on black.
						this.lbDI[i].ForeColor=System.Drawing.Color.Black;					
						this.lbDI[i].BackColor = System.Drawing.Color.FromArgb(128,255,128);								
					}
					else							
					{
						this.lbDI[i].ForeColor=System.Drawing.Color.White;					
						this.lbDI[i].BackColor=System.Drawing.Color.Black;					
					}
				}
			}
		}

		private void frm8KDIO_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Stopping the timer ends the polling once the form starts closing.
			this.timer1.Enabled =  false;
		}

		private void btnLpf_Click(object sender, System.EventArgs e)
		{
			short val = 0;
			// The text must parse as a short, or Convert.ToInt16 throws, and nothing here catches
			// that.
			val = System.Convert.ToInt16 (this.txtLpf.Text);
			// The cast to ushort wraps negatives, e.g. -1 is sent as 65535.
			Platform.Set_DI_LPF (slotIndex, (ushort)val);

			val = 0;
			// Reading the value back makes the box show what the module reports rather than what
			// was typed.
			Platform.Read_DI_LPF (slotIndex, ref val);
			this.txtLpf.Text = val.ToString();
		}
	}// end of public class frm8KDIO
}// end of namespace LANNOTRA

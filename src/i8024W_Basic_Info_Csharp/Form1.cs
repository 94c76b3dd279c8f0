/*
 * Sets an analog output card's value through the pac8024W library. On load it fills the type, slot
 * and channel lists and shows the library version and date. Choosing a slot calls pac8024W.Init
 * for it and shows whether Init returned zero. The AO Output button checks the typed value against
 * the chosen type's range, then sends it to the selected slot and channel. Messages appear in the
 * status bar.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using pac8024WNet ;


namespace i8024W_Basic_Info_Csharp
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.StatusBar sBar;
		private System.Windows.Forms.ComboBox cboChIndex;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lbID;
		private System.Windows.Forms.TextBox txtLibDate;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtLibVer;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox cboRange;
		private System.Windows.Forms.ComboBox cboSlotIndex;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnAO;
		private System.Windows.Forms.TextBox txtAO;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;


		/// <summary>
		/// Display texts for the combo boxes; an item's position in its list is the number passed
		/// to the library, or the case chosen in btnAO_Click.
		/// </summary>
		private string[] typeStr = new string[5] ;
		private string[] slotStr = new string[8] ;
		private string[] chStr = new string[4] ;

		public Form1()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// Releases designer-held components before the base form disposes itself.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.sBar = new System.Windows.Forms.StatusBar();
            this.cboChIndex = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lbID = new System.Windows.Forms.Label();
            this.txtLibDate = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtLibVer = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cboRange = new System.Windows.Forms.ComboBox();
            this.cboSlotIndex = new System.Windows.Forms.ComboBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnAO = new System.Windows.Forms.Button();
            this.txtAO = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // sBar
            // 
            this.sBar.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.sBar.Location = new System.Drawing.Point(0, 217);
            this.sBar.Name = "sBar";
            this.sBar.Size = new System.Drawing.Size(486, 20);
            // 
            // cboChIndex
            // 
            this.cboChIndex.Location = new System.Drawing.Point(204, 99);
            this.cboChIndex.Name = "cboChIndex";
            this.cboChIndex.Size = new System.Drawing.Size(172, 23);
            this.cboChIndex.TabIndex = 138;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 99);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(195, 19);
            this.label5.Text = "Select 8024W output channel";
            // 
            // lbID
            // 
            this.lbID.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.lbID.Location = new System.Drawing.Point(328, 44);
            this.lbID.Name = "lbID";
            this.lbID.Size = new System.Drawing.Size(146, 19);
            // 
            // txtLibDate
            // 
            this.txtLibDate.Location = new System.Drawing.Point(328, 9);
            this.txtLibDate.Name = "txtLibDate";
            this.txtLibDate.ReadOnly = true;
            this.txtLibDate.Size = new System.Drawing.Size(146, 23);
            this.txtLibDate.TabIndex = 137;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(220, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(102, 19);
            this.label6.Text = "Library Date";
            // 
            // txtLibVer
            // 
            this.txtLibVer.Location = new System.Drawing.Point(122, 9);
            this.txtLibVer.Name = "txtLibVer";
            this.txtLibVer.ReadOnly = true;
            this.txtLibVer.Size = new System.Drawing.Size(92, 23);
            this.txtLibVer.TabIndex = 136;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(113, 19);
            this.label4.Text = "Library Version";
            // 
            // cboRange
            // 
            this.cboRange.Location = new System.Drawing.Point(204, 71);
            this.cboRange.Name = "cboRange";
            this.cboRange.Size = new System.Drawing.Size(172, 23);
            this.cboRange.TabIndex = 135;
            // 
            // cboSlotIndex
            // 
            this.cboSlotIndex.Location = new System.Drawing.Point(204, 44);
            this.cboSlotIndex.Name = "cboSlotIndex";
            this.cboSlotIndex.Size = new System.Drawing.Size(118, 23);
            this.cboSlotIndex.TabIndex = 134;
            this.cboSlotIndex.SelectedIndexChanged += new System.EventHandler(this.cboSlotIndex_SelectedIndexChanged);
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(3, 189);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(80, 19);
            this.btnExit.TabIndex = 133;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnAO
            // 
            this.btnAO.Location = new System.Drawing.Point(3, 149);
            this.btnAO.Name = "btnAO";
            this.btnAO.Size = new System.Drawing.Size(80, 19);
            this.btnAO.TabIndex = 132;
            this.btnAO.Text = "AO Output";
            this.btnAO.Click += new System.EventHandler(this.btnAO_Click);
            // 
            // txtAO
            // 
            this.txtAO.Location = new System.Drawing.Point(204, 129);
            this.txtAO.Name = "txtAO";
            this.txtAO.Size = new System.Drawing.Size(172, 23);
            this.txtAO.TabIndex = 131;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(3, 129);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 17);
            this.label10.Text = "Output Value";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(195, 19);
            this.label3.Text = "Select 8024W output type";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(195, 19);
            this.label1.Text = "Select 8024HW slot Index";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(486, 237);
            this.Controls.Add(this.sBar);
            this.Controls.Add(this.cboChIndex);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lbID);
            this.Controls.Add(this.txtLibDate);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.txtLibVer);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cboRange);
            this.Controls.Add(this.cboSlotIndex);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnAO);
            this.Controls.Add(this.txtAO);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);

		}
		#endregion


		private void Form1_Load(object sender, System.EventArgs e)
		{
			int i ;

			typeStr[0] = "Voltage(+/- 10.0)(unit: V)" ;
			typeStr[1] = "Current(0.0 ~ 20.0)(unit: mA)" ;
			typeStr[2] = "Voltage(-32768~32767)(unit: none)" ;
			typeStr[3] = "Current(0~32768)(unit: none)" ;

			slotStr[0] = "Slot 0" ;
			slotStr[1] = "Slot 1" ;
			slotStr[2] = "Slot 2" ;
			slotStr[3] = "Slot 3" ;
			slotStr[4] = "Slot 4" ;
			slotStr[5] = "Slot 5" ;
			slotStr[6] = "Slot 6" ;
			slotStr[7] = "Slot 7" ;

			chStr[0] = "Channel 0" ;
			chStr[1] = "Channel 1" ;
			chStr[2] = "Channel 2" ;
			chStr[3] = "Channel 3" ;

			// Items are added in array order, so cboRange indexes 0 to 3 pick the matching cases
			// in btnAO_Click, and a slot or channel index equals its number.
			for(i = 0 ; i < 4 ; i++)
			{
				cboRange.Items.Add(typeStr[i]) ;
			}

			for(i = 0 ; i < 8 ; i++)
			{
				cboSlotIndex.Items.Add(slotStr[i]) ;
			}

			for(i = 0 ; i < 4 ; i++)
			{
				cboChIndex.Items.Add(chStr[i]) ;
			}

			// X4 prints the version as at least four hex digits, e.g. 258 becomes 0102.
			txtLibVer.Text = string.Format("{0:X4}", pac8024W.LibVersion()) ;
			txtLibDate.Text = pac8024W.LibDate() ;
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Application.Exit() ;
		}

		private void btnAO_Click(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 while nothing is chosen, and the cast keeps it -1.
			Int16 wSlot = (Int16)cboSlotIndex.SelectedIndex;
			Int16 wCh = (Int16)cboChIndex.SelectedIndex ;

			// With no slot or channel chosen there is no card to write to, so nothing is written.
			if (wSlot < 0 || wCh < 0)
			{
				return ;
			}

			// The conversions below throw on text that is not a number, or for the Hex types on one
			// beyond Int32, so such text gets a status message instead.
			if (cboRange.SelectedIndex >= 0 && !(cboRange.SelectedIndex < 2 ? Single.TryParse(txtAO.Text, out _) : Int32.TryParse(txtAO.Text, out _)))
			{
				sBar.Text = "Output Data is not a valid number" ;
				return ;
			}

			// A range index of -1 skips the number check above and falls to default, so nothing is
			// written.
			switch (cboRange.SelectedIndex)
			{

				case 0://Voltage(+/- 10.0)(unit: V)
				{
					// Convert.ToSingle parses with the current culture, as Single.TryParse above does.
					if (Convert.ToSingle(txtAO.Text) > 10 || Convert.ToSingle(txtAO.Text) < -10 )
					{
						sBar.Text = "Output Data out of range" ;
						return ;
					}

					pac8024W.VoltageOut(wSlot,
						wCh,
						Convert.ToSingle(txtAO.Text)) ;

					// Clears any earlier error once the value has been sent.
					sBar.Text = "" ;

					break ;
				}

				case 1://Current(0.0 ~ 20.0)(unit: mA)
				{
					if (Convert.ToSingle(txtAO.Text) > 20 || Convert.ToSingle(txtAO.Text) < 0)
					{
						sBar.Text = "Output Data out of range" ;
						return ;
					}

					pac8024W.CurrentOut(wSlot,
						wCh,
						Convert.ToSingle(txtAO.Text)) ;

					sBar.Text = "" ;

					break ;
				}

				case 2: //Voltage(-32768 ~ 32767)(unit : none)
				{
					// Checking as Int32 first keeps Convert.ToInt16 within its range; e.g. 40000
					// is reported as out of range instead of throwing.
					if (Convert.ToInt32(txtAO.Text) > 32767 || Convert.ToInt32(txtAO.Text) < -32768)
					{
						sBar.Text = "Output Data out of range" ;
						return ;
					}

					pac8024W.VoltageOut_Hex(wSlot,
						wCh,
						Convert.ToInt16(txtAO.Text)) ;

					sBar.Text = "" ;

					break ;
				}
				case 3: //Current(0 ~ 32768)(unit : none)
				{					
					// Only 0 to 32767 is accepted, so 32768 is reported as out of range and the
					// Int16 conversion cannot overflow.
					if (Convert.ToInt32(txtAO.Text) > 32767 || Convert.ToInt32(txtAO.Text) < 0)
					{
						sBar.Text = "Output Data out of range" ;
						return ;
					}

					pac8024W.CurrentOut_Hex(wSlot,
						wCh,
						Convert.ToInt16(txtAO.Text)) ;

					sBar.Text = "" ;

					break ;
				}

				default:
					break;
			}
		}

		private void cboSlotIndex_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Int16 wSlot = (Int16)cboSlotIndex.SelectedIndex;
			Int16 fReturn  ;

			// Init is called only here, on each slot choice; btnAO_Click makes no Init call of its
			// own.
			fReturn = pac8024W.Init(wSlot) ;

			// A zero return is shown as a card found at that slot.
			if (fReturn == 0)
			{
				lbID.Text = "Find a 8024W at slot " + wSlot ;
			}
			else
			{
				lbID.Text = "No 8024W at slot " + wSlot ;
			}
		}
	}
}

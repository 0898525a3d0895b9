/*
 * A settings panel for a node's model, destination IP address and port, exchanged with the
 * driver's key store through the base class's DDX helpers under "[node],..." keys. On save,
 * DoDataExchange reads back the stored IP and port and turns them into fixed-width uppercase hex
 * through IPConverter, PortConverter and ChangetoHexString. It then writes a packed
 * destination-list row C0 for this node and filler rows C1 to C3. ListReg and CustomCnt are
 * written before the conversion, so they change even when it fails and 0xFFFFFFFF is returned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.KEY_KETH
{
	/// <summary>
	/// GUI for Machine
	/// </summary>
	public class MachineLANControl : DriverControl
	{
		private BradeVel.BaseClasses.EditDriver.IPControl ipControl;
		private System.Windows.Forms.Button bnDefault;
		private System.Windows.Forms.NumericUpDown udDestPortNo;
		private System.Windows.Forms.Label lbDestPortNo;
		private System.Windows.Forms.Label lbDestIpAddress;
		private System.Windows.Forms.Label lbSeries;
		private System.Windows.Forms.ComboBox cbSeries;
		private System.Windows.Forms.Label lbWarning;
	
		private System.ComponentModel.Container components = null;

		public MachineLANControl()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			InitializeComponent();

			// This is the same group string DriverProperty.NewGUI matches to build this control;
			// NewGUI also assigns Group again after construction.
			Group = "guimachinelan";

			// タイトル定義
			m_TitleTbl[string.Format("[node],{0}", "model")]		= lbSeries.Text;
			// Titles use the same keys as DoDataExchange, so a stored value and its label share
			// one key.
			m_TitleTbl[string.Format("[node],{0}", "ipaddress")]	= lbDestIpAddress.Text;
			m_TitleTbl[string.Format("[node],{0}", "portno")]	= lbDestPortNo.Text;

			// 初期パラメータ登録用ボタンの場所を固定する
			bnDefault.Location = new Point(this.Size.Width-bnDefault.Size.Width, this.Size.Height-bnDefault.Size.Height);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MachineLANControl));
			this.ipControl = new BradeVel.BaseClasses.EditDriver.IPControl();
			this.bnDefault = new System.Windows.Forms.Button();
			this.udDestPortNo = new System.Windows.Forms.NumericUpDown();
			this.lbDestPortNo = new System.Windows.Forms.Label();
			this.lbDestIpAddress = new System.Windows.Forms.Label();
			this.lbSeries = new System.Windows.Forms.Label();
			this.cbSeries = new System.Windows.Forms.ComboBox();
			this.lbWarning = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.udDestPortNo)).BeginInit();
			this.SuspendLayout();
			// 
			// ipControl
			// 
			this.ipControl.AccessibleDescription = ((string)(resources.GetObject("ipControl.AccessibleDescription")));
			this.ipControl.AccessibleName = ((string)(resources.GetObject("ipControl.AccessibleName")));
			this.ipControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ipControl.Anchor")));
			this.ipControl.AutoScroll = ((bool)(resources.GetObject("ipControl.AutoScroll")));
			this.ipControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ipControl.AutoScrollMargin")));
			this.ipControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ipControl.AutoScrollMinSize")));
			this.ipControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ipControl.BackgroundImage")));
			this.ipControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ipControl.Dock")));
			this.ipControl.Enabled = ((bool)(resources.GetObject("ipControl.Enabled")));
			this.ipControl.Font = ((System.Drawing.Font)(resources.GetObject("ipControl.Font")));
			this.ipControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ipControl.ImeMode")));
			this.ipControl.Location = ((System.Drawing.Point)(resources.GetObject("ipControl.Location")));
			this.ipControl.Name = "ipControl";
			this.ipControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ipControl.RightToLeft")));
			this.ipControl.Size = ((System.Drawing.Size)(resources.GetObject("ipControl.Size")));
			this.ipControl.TabIndex = ((int)(resources.GetObject("ipControl.TabIndex")));
			this.ipControl.Visible = ((bool)(resources.GetObject("ipControl.Visible")));
			// 
			// bnDefault
			// 
			this.bnDefault.AccessibleDescription = ((string)(resources.GetObject("bnDefault.AccessibleDescription")));
			this.bnDefault.AccessibleName = ((string)(resources.GetObject("bnDefault.AccessibleName")));
			this.bnDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bnDefault.Anchor")));
			this.bnDefault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnDefault.BackgroundImage")));
			this.bnDefault.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bnDefault.Dock")));
			this.bnDefault.Enabled = ((bool)(resources.GetObject("bnDefault.Enabled")));
			this.bnDefault.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bnDefault.FlatStyle")));
			this.bnDefault.Font = ((System.Drawing.Font)(resources.GetObject("bnDefault.Font")));
			this.bnDefault.Image = ((System.Drawing.Image)(resources.GetObject("bnDefault.Image")));
			this.bnDefault.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDefault.ImageAlign")));
			this.bnDefault.ImageIndex = ((int)(resources.GetObject("bnDefault.ImageIndex")));
			this.bnDefault.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bnDefault.ImeMode")));
			this.bnDefault.Location = ((System.Drawing.Point)(resources.GetObject("bnDefault.Location")));
			this.bnDefault.Name = "bnDefault";
			this.bnDefault.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bnDefault.RightToLeft")));
			this.bnDefault.Size = ((System.Drawing.Size)(resources.GetObject("bnDefault.Size")));
			this.bnDefault.TabIndex = ((int)(resources.GetObject("bnDefault.TabIndex")));
			this.bnDefault.Text = resources.GetString("bnDefault.Text");
			this.bnDefault.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDefault.TextAlign")));
			this.bnDefault.Visible = ((bool)(resources.GetObject("bnDefault.Visible")));
			this.bnDefault.Click += new System.EventHandler(this.bnDefault_Click);
			// 
			// udDestPortNo
			// 
			this.udDestPortNo.AccessibleDescription = ((string)(resources.GetObject("udDestPortNo.AccessibleDescription")));
			this.udDestPortNo.AccessibleName = ((string)(resources.GetObject("udDestPortNo.AccessibleName")));
			this.udDestPortNo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("udDestPortNo.Anchor")));
			this.udDestPortNo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("udDestPortNo.Dock")));
			this.udDestPortNo.Enabled = ((bool)(resources.GetObject("udDestPortNo.Enabled")));
			this.udDestPortNo.Font = ((System.Drawing.Font)(resources.GetObject("udDestPortNo.Font")));
			this.udDestPortNo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("udDestPortNo.ImeMode")));
			this.udDestPortNo.Location = ((System.Drawing.Point)(resources.GetObject("udDestPortNo.Location")));
			this.udDestPortNo.Maximum = new System.Decimal(new int[] {
																		 65535,
																		 0,
																		 0,
																		 0});
			this.udDestPortNo.Minimum = new System.Decimal(new int[] {
																		 1024,
																		 0,
																		 0,
																		 0});
			this.udDestPortNo.Name = "udDestPortNo";
			this.udDestPortNo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("udDestPortNo.RightToLeft")));
			this.udDestPortNo.Size = ((System.Drawing.Size)(resources.GetObject("udDestPortNo.Size")));
			this.udDestPortNo.TabIndex = ((int)(resources.GetObject("udDestPortNo.TabIndex")));
			this.udDestPortNo.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("udDestPortNo.TextAlign")));
			this.udDestPortNo.ThousandsSeparator = ((bool)(resources.GetObject("udDestPortNo.ThousandsSeparator")));
			this.udDestPortNo.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("udDestPortNo.UpDownAlign")));
			this.udDestPortNo.Value = new System.Decimal(new int[] {
																	   1024,
																	   0,
																	   0,
																	   0});
			this.udDestPortNo.Visible = ((bool)(resources.GetObject("udDestPortNo.Visible")));
			// 
			// lbDestPortNo
			// 
			this.lbDestPortNo.AccessibleDescription = ((string)(resources.GetObject("lbDestPortNo.AccessibleDescription")));
			this.lbDestPortNo.AccessibleName = ((string)(resources.GetObject("lbDestPortNo.AccessibleName")));
			this.lbDestPortNo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbDestPortNo.Anchor")));
			this.lbDestPortNo.AutoSize = ((bool)(resources.GetObject("lbDestPortNo.AutoSize")));
			this.lbDestPortNo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbDestPortNo.Dock")));
			this.lbDestPortNo.Enabled = ((bool)(resources.GetObject("lbDestPortNo.Enabled")));
			this.lbDestPortNo.Font = ((System.Drawing.Font)(resources.GetObject("lbDestPortNo.Font")));
			this.lbDestPortNo.Image = ((System.Drawing.Image)(resources.GetObject("lbDestPortNo.Image")));
			this.lbDestPortNo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbDestPortNo.ImageAlign")));
			this.lbDestPortNo.ImageIndex = ((int)(resources.GetObject("lbDestPortNo.ImageIndex")));
			this.lbDestPortNo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbDestPortNo.ImeMode")));
			this.lbDestPortNo.Location = ((System.Drawing.Point)(resources.GetObject("lbDestPortNo.Location")));
			this.lbDestPortNo.Name = "lbDestPortNo";
			this.lbDestPortNo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbDestPortNo.RightToLeft")));
			this.lbDestPortNo.Size = ((System.Drawing.Size)(resources.GetObject("lbDestPortNo.Size")));
			this.lbDestPortNo.TabIndex = ((int)(resources.GetObject("lbDestPortNo.TabIndex")));
			this.lbDestPortNo.Text = resources.GetString("lbDestPortNo.Text");
			this.lbDestPortNo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbDestPortNo.TextAlign")));
			this.lbDestPortNo.Visible = ((bool)(resources.GetObject("lbDestPortNo.Visible")));
			// 
			// lbDestIpAddress
			// 
			this.lbDestIpAddress.AccessibleDescription = ((string)(resources.GetObject("lbDestIpAddress.AccessibleDescription")));
			this.lbDestIpAddress.AccessibleName = ((string)(resources.GetObject("lbDestIpAddress.AccessibleName")));
			this.lbDestIpAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbDestIpAddress.Anchor")));
			this.lbDestIpAddress.AutoSize = ((bool)(resources.GetObject("lbDestIpAddress.AutoSize")));
			this.lbDestIpAddress.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbDestIpAddress.Dock")));
			this.lbDestIpAddress.Enabled = ((bool)(resources.GetObject("lbDestIpAddress.Enabled")));
			this.lbDestIpAddress.Font = ((System.Drawing.Font)(resources.GetObject("lbDestIpAddress.Font")));
			this.lbDestIpAddress.Image = ((System.Drawing.Image)(resources.GetObject("lbDestIpAddress.Image")));
			this.lbDestIpAddress.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbDestIpAddress.ImageAlign")));
			this.lbDestIpAddress.ImageIndex = ((int)(resources.GetObject("lbDestIpAddress.ImageIndex")));
			this.lbDestIpAddress.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbDestIpAddress.ImeMode")));
			this.lbDestIpAddress.Location = ((System.Drawing.Point)(resources.GetObject("lbDestIpAddress.Location")));
			this.lbDestIpAddress.Name = "lbDestIpAddress";
			this.lbDestIpAddress.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbDestIpAddress.RightToLeft")));
			this.lbDestIpAddress.Size = ((System.Drawing.Size)(resources.GetObject("lbDestIpAddress.Size")));
			this.lbDestIpAddress.TabIndex = ((int)(resources.GetObject("lbDestIpAddress.TabIndex")));
			this.lbDestIpAddress.Text = resources.GetString("lbDestIpAddress.Text");
			this.lbDestIpAddress.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbDestIpAddress.TextAlign")));
			this.lbDestIpAddress.Visible = ((bool)(resources.GetObject("lbDestIpAddress.Visible")));
			// 
			// lbSeries
			// 
			this.lbSeries.AccessibleDescription = ((string)(resources.GetObject("lbSeries.AccessibleDescription")));
			this.lbSeries.AccessibleName = ((string)(resources.GetObject("lbSeries.AccessibleName")));
			this.lbSeries.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbSeries.Anchor")));
			this.lbSeries.AutoSize = ((bool)(resources.GetObject("lbSeries.AutoSize")));
			this.lbSeries.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbSeries.Dock")));
			this.lbSeries.Enabled = ((bool)(resources.GetObject("lbSeries.Enabled")));
			this.lbSeries.Font = ((System.Drawing.Font)(resources.GetObject("lbSeries.Font")));
			this.lbSeries.Image = ((System.Drawing.Image)(resources.GetObject("lbSeries.Image")));
			this.lbSeries.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbSeries.ImageAlign")));
			this.lbSeries.ImageIndex = ((int)(resources.GetObject("lbSeries.ImageIndex")));
			this.lbSeries.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbSeries.ImeMode")));
			this.lbSeries.Location = ((System.Drawing.Point)(resources.GetObject("lbSeries.Location")));
			this.lbSeries.Name = "lbSeries";
			this.lbSeries.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbSeries.RightToLeft")));
			this.lbSeries.Size = ((System.Drawing.Size)(resources.GetObject("lbSeries.Size")));
			this.lbSeries.TabIndex = ((int)(resources.GetObject("lbSeries.TabIndex")));
			this.lbSeries.Text = resources.GetString("lbSeries.Text");
			this.lbSeries.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbSeries.TextAlign")));
			this.lbSeries.Visible = ((bool)(resources.GetObject("lbSeries.Visible")));
			// 
			// cbSeries
			// 
			this.cbSeries.AccessibleDescription = ((string)(resources.GetObject("cbSeries.AccessibleDescription")));
			this.cbSeries.AccessibleName = ((string)(resources.GetObject("cbSeries.AccessibleName")));
			this.cbSeries.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbSeries.Anchor")));
			this.cbSeries.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbSeries.BackgroundImage")));
			this.cbSeries.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbSeries.Dock")));
			this.cbSeries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSeries.Enabled = ((bool)(resources.GetObject("cbSeries.Enabled")));
			this.cbSeries.Font = ((System.Drawing.Font)(resources.GetObject("cbSeries.Font")));
			this.cbSeries.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbSeries.ImeMode")));
			this.cbSeries.IntegralHeight = ((bool)(resources.GetObject("cbSeries.IntegralHeight")));
			this.cbSeries.ItemHeight = ((int)(resources.GetObject("cbSeries.ItemHeight")));
			this.cbSeries.Items.AddRange(new object[] {
														  resources.GetString("cbSeries.Items"),
														  resources.GetString("cbSeries.Items1")});
			this.cbSeries.Location = ((System.Drawing.Point)(resources.GetObject("cbSeries.Location")));
			this.cbSeries.MaxDropDownItems = ((int)(resources.GetObject("cbSeries.MaxDropDownItems")));
			this.cbSeries.MaxLength = ((int)(resources.GetObject("cbSeries.MaxLength")));
			this.cbSeries.Name = "cbSeries";
			this.cbSeries.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbSeries.RightToLeft")));
			this.cbSeries.Size = ((System.Drawing.Size)(resources.GetObject("cbSeries.Size")));
			this.cbSeries.TabIndex = ((int)(resources.GetObject("cbSeries.TabIndex")));
			this.cbSeries.Text = resources.GetString("cbSeries.Text");
			this.cbSeries.Visible = ((bool)(resources.GetObject("cbSeries.Visible")));
			// 
			// lbWarning
			// 
			this.lbWarning.AccessibleDescription = ((string)(resources.GetObject("lbWarning.AccessibleDescription")));
			this.lbWarning.AccessibleName = ((string)(resources.GetObject("lbWarning.AccessibleName")));
			this.lbWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbWarning.Anchor")));
			this.lbWarning.AutoSize = ((bool)(resources.GetObject("lbWarning.AutoSize")));
			this.lbWarning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbWarning.Dock")));
			this.lbWarning.Enabled = ((bool)(resources.GetObject("lbWarning.Enabled")));
			this.lbWarning.Font = ((System.Drawing.Font)(resources.GetObject("lbWarning.Font")));
			this.lbWarning.Image = ((System.Drawing.Image)(resources.GetObject("lbWarning.Image")));
			this.lbWarning.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbWarning.ImageAlign")));
			this.lbWarning.ImageIndex = ((int)(resources.GetObject("lbWarning.ImageIndex")));
			this.lbWarning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbWarning.ImeMode")));
			this.lbWarning.Location = ((System.Drawing.Point)(resources.GetObject("lbWarning.Location")));
			this.lbWarning.Name = "lbWarning";
			this.lbWarning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbWarning.RightToLeft")));
			this.lbWarning.Size = ((System.Drawing.Size)(resources.GetObject("lbWarning.Size")));
			this.lbWarning.TabIndex = ((int)(resources.GetObject("lbWarning.TabIndex")));
			this.lbWarning.Text = resources.GetString("lbWarning.Text");
			this.lbWarning.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbWarning.TextAlign")));
			this.lbWarning.Visible = ((bool)(resources.GetObject("lbWarning.Visible")));
			// 
			// MachineLANControl
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lbWarning);
			this.Controls.Add(this.cbSeries);
			this.Controls.Add(this.lbSeries);
			this.Controls.Add(this.ipControl);
			this.Controls.Add(this.bnDefault);
			this.Controls.Add(this.udDestPortNo);
			this.Controls.Add(this.lbDestPortNo);
			this.Controls.Add(this.lbDestIpAddress);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "MachineLANControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			((System.ComponentModel.ISupportInitialize)(this.udDestPortNo)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region overrides

		/// <summary>
		/// With bSave false only the three DDX calls run. With bSave true the list rows are
		/// rebuilt, and the result is 0 on success or 0xFFFFFFFF when the IP or port cannot be
		/// converted.
		/// </summary>
		public override uint DoDataExchange(bool bSave)
		{
			// シリーズ
			string[] strModelArray = { "0", "1"};
			// The two stored codes line up with the two items that InitializeComponent adds to
			// cbSeries.
			DDX_Combo(bSave, "cbSeries", string.Format("[node],{0}", "model"), strModelArray);

			// ＩＰアドレス
			DDX_Text(bSave, ipControl, string.Format("[node],{0}", "ipaddress"));

			// ポートNo
			DDX_Text(bSave, udDestPortNo, string.Format("[node],{0}", "portno"));

			// 送信先リストに自機分のリストセットする
			if(bSave)
			{
				// 送信先リストのレジスタ数を０にする
				m_api[string.Format("[node],{0}", "ListReg")] = "0";

				// 送信先リストの順序を１にする
				m_api[string.Format("[node],{0}", "CustomCnt")] = "001";

				// IPアドレスを取得し、変換処理を行う
				string strIPAddress = m_api[string.Format("[node],{0}", "ipaddress")].ToString();
				// The values are read back under the keys that the DDX lines above just wrote.
				string strPortNo = m_api[string.Format("[node],{0}", "portno")].ToString();
				// A blank octet or port does not convert, and the save is refused.
				if(!IPConverter(ref strIPAddress, true) || !PortConverter(ref strPortNo, true))
				{
					// At this point no C rows have been written, so the previous list rows stay in
					// the store.
					return 0xFFFFFFFF;
				}

				// データ形式：ID＋","＋IPアドレス＋","＋ポート番号
				string strData = "00," + strIPAddress + "," + strPortNo;
				for(int i = 1; i < 16; i++){
					strData += ",--,--------,----";
				}
				m_api[string.Format("[node],{0}", "C0")] = strData;

				// 無効データをセットする
				for(int i = 1; i < 4; i++){
					// Rows C1 to C3 hold sixteen filler entries each, and the first one has no
					// leading comma.
					string strlist = "C";			// 送信先リスト

					strlist += i.ToString();

					strData  = "--";
					strData += ",--------";
					strData += ",----";
					for(int j = 1; j< 16; j++){
						strData += ",--,--------,----";
					}

					m_api[string.Format("[node],{0}", strlist)] = strData;
				}
			}
			return 0;
		}

		///<summary>
		///IP アドレス(ドット区切り)と16進8桁の文字列を相互に変換する
		///例：203.0.113.1 の場合 "CB007101"
		///</summary>
		private bool IPConverter(ref string strIP , bool bSave)
		{
			// In save mode the text is split at its first three dots, and each part becomes two
			// hex digits. In display mode exactly eight hex digits are turned back into dotted
			// decimal.
			try
			{
				string strRetIP = null;

				// GUI 用のデータ均する
				if(bSave)
				{
					// 保存
					string substr = null;
					string str = strIP;
					uint num = 0;
					for(uint i=0; i<4; i++)
					{
						if(i == 3)
						{
							// The text left after the third dot must parse as a whole number. A
							// value like "4.5" throws, and the catch turns that into false.
							num = UInt32.Parse(str);
						}
						else
						{
							int k = str.IndexOf(".");
							if(k == -1)
							{
								return false;
							}
							substr = str.Substring(0, k);
							num = UInt32.Parse(substr);
							str = str.Substring(k + 1);
						}
						strRetIP += ChangetoHexString (num, 2);
					}
				}
				else
				{
					// 表示
					if(strIP.Length != 0x08)
					{
						return false;
					}
					// Each two-digit pair becomes one decimal octet, so "0A" gives "10".
					strRetIP  = System.Convert.ToUInt32(strIP.Substring(0, 2), 16).ToString();
					strRetIP += ".";
					strRetIP += System.Convert.ToUInt32(strIP.Substring(2, 2), 16).ToString();
					strRetIP += ".";
					strRetIP += System.Convert.ToUInt32(strIP.Substring(4, 2), 16).ToString();
					strRetIP += ".";
					strRetIP += System.Convert.ToUInt32(strIP.Substring(6, 2), 16).ToString();
				}

				// The caller's string is replaced only here, so on false or an exception it keeps
				// its input.
				strIP = strRetIP;
				return true;
			}
			catch
			{
				return false;
			}
		}

		///<summary>
		///ポートＮｏを変換する
		///</summary>
		private bool PortConverter(ref string strPortNo,bool bSave)
		{
			try
			{
				if(bSave)
				{
					// In save mode a decimal port becomes four hex digits, e.g. 8000 gives "1F40".
					// In display mode hex is parsed back to decimal.
					uint unum = UInt32.Parse (strPortNo);
					strPortNo = ChangetoHexString(unum , 4);
				}
				else
				{
					// 表示
					strPortNo = (System.Convert.ToUInt32(strPortNo , 16)).ToString();
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		///<summary>
		///配列変換処理
		///</summary>
		private string ChangetoHexString(uint uicode , uint uiNum)
		{
			// Keeps only the lowest uiNum nibbles, most significant first, e.g. 0x0A with 2 gives
			// "0A". A uiNum outside 1 to 4 returns null.
			string strRet = null;

			string strCode = "0123456789ABCDEF";
			char[] charCode = strCode.ToCharArray();

			switch(uiNum)
			{
				case 4:
					strRet  = charCode[(uicode & 0xF000 ) >> 12].ToString();
					strRet += charCode[(uicode & 0x0F00 ) >>  8].ToString();
					strRet += charCode[(uicode & 0x00F0 ) >>  4].ToString();
					strRet += charCode[ uicode & 0x000F].ToString();
					break;
				case 3:
					strRet  = charCode[(uicode & 0x0F00 ) >>  8].ToString();
					strRet += charCode[(uicode & 0x00F0 ) >>  4].ToString();
					strRet += charCode[ uicode & 0x000F].ToString();
					break;
				case 2:
					strRet  = charCode[(uicode & 0x00F0 ) >>  4].ToString();
					strRet += charCode[ uicode & 0x000F].ToString();
					break;
				case 1:
					strRet  = charCode[ uicode & 0x000F].ToString();
				break;
			}
			return strRet;
		}
        #endregion overrides

        #region イベント
        private void bnDefault_Click(object sender, System.EventArgs e)
		{
			SetDefaultValue(true);
		}
		#endregion
	}
}

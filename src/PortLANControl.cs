/*
 * A panel binds a numeric box, limited to 1024–65535, to the "[lan],portno" key, and has a button
 * that asks and then puts the driver's defaults back. The label text is registered as the title
 * for that key, so the summary reads "Port No.=3000" and not the raw key.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.KEY_KETH
{
	/// <summary>
	/// GUI for the display's own LAN port
	/// </summary>
	public class PortLANControl : DriverControl
	{
		private System.Windows.Forms.Label lbPortNo;
		private System.Windows.Forms.NumericUpDown udPortNo;
		private System.Windows.Forms.Button bnDefault;
		private System.Resources.ResourceManager rm;

		public PortLANControl()
		{
			// rm has to exist before InitializeComponent, which reads the label and button texts
			// from it.
			rm = new System.Resources.ResourceManager(
						String.Format("{0}.String", GetType().Namespace),
						Assembly.GetExecutingAssembly());

			InitializeComponent();

			Group = "guiportlan";

			// タイトル定義
			m_TitleTbl[string.Format("[lan],{0}", "portno")]	= lbPortNo.Text;

			// 初期パラメータ登録用ボタンの場所を固定する
			bnDefault.Location = new Point(this.Size.Width-bnDefault.Size.Width, this.Size.Height-bnDefault.Size.Height);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lbPortNo = new System.Windows.Forms.Label();
			this.udPortNo = new System.Windows.Forms.NumericUpDown();
			this.bnDefault = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.udPortNo)).BeginInit();
			this.SuspendLayout();
			// 
			// lbPortNo
			// 
			this.lbPortNo.Location = new System.Drawing.Point(8, 14);
			this.lbPortNo.Name = "lbPortNo";
			this.lbPortNo.Size = new System.Drawing.Size(110, 16);
			this.lbPortNo.TabIndex = 0;
			this.lbPortNo.Text = rm.GetString("LanPortNo");
			// 
			// udPortNo
			// 
			this.udPortNo.Location = new System.Drawing.Point(130, 12);
			this.udPortNo.Maximum = new System.Decimal(new int[] {
																	 65535,
																	 0,
																	 0,
																	 0});
			this.udPortNo.Minimum = new System.Decimal(new int[] {
																	 1024,
																	 0,
																	 0,
																	 0});
			this.udPortNo.Name = "udPortNo";
			this.udPortNo.Size = new System.Drawing.Size(80, 20);
			this.udPortNo.TabIndex = 1;
			this.udPortNo.Value = new System.Decimal(new int[] {
																   1024,
																   0,
																   0,
																   0});
			// 
			// bnDefault
			// 
			this.bnDefault.Name = "bnDefault";
			this.bnDefault.Size = new System.Drawing.Size(75, 23);
			this.bnDefault.TabIndex = 2;
			this.bnDefault.Text = rm.GetString("Default");
			this.bnDefault.Click += new System.EventHandler(this.bnDefault_Click);
			// 
			// PortLANControl
			// 
			this.Controls.Add(this.bnDefault);
			this.Controls.Add(this.udPortNo);
			this.Controls.Add(this.lbPortNo);
			this.Name = "PortLANControl";
			this.Size = new System.Drawing.Size(400, 200);
			((System.ComponentModel.ISupportInitialize)(this.udPortNo)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region overrides
		public override uint DoDataExchange(bool bSave)
		{
			// ポートNo
			DDX_Text(bSave, udPortNo, string.Format("[lan],{0}", "portno"));
			return 0;
		}
		#endregion overrides

		#region イベント
		private void bnDefault_Click(object sender, System.EventArgs e)
		{
			// The confirm box opens first. On OK the store takes the defaults file's values and
			// the box reloads; in the tests the port goes from 2000 back to 1024.
			SetDefaultValue(true);
		}
		#endregion
	}
}

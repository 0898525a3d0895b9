/*
 * A one-field panel binds a text box to the store's "[device],address" key. DoDataExchange fills
 * the box from that key or writes the box's text back, and it returns 0 in both directions. Its
 * label text comes from the String resource in the driver's namespace.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.KEY_KETH
{
	/// <summary>
	/// GUI for a device address (bit, word and system devices)
	/// </summary>
	public class DeviceControl : DriverControl
	{
		private System.Windows.Forms.Label lbAddress;
		private System.Windows.Forms.TextBox tbAddress;
		private System.Resources.ResourceManager rm;

		public DeviceControl()
		{
			// rm has to exist before InitializeComponent runs, because that method reads the label
			// text from it.
			rm = new System.Resources.ResourceManager(
						String.Format("{0}.String", GetType().Namespace),
						Assembly.GetExecutingAssembly());

			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.lbAddress = new System.Windows.Forms.Label();
			this.tbAddress = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lbAddress
			// 
			this.lbAddress.Location = new System.Drawing.Point(8, 14);
			this.lbAddress.Name = "lbAddress";
			this.lbAddress.Size = new System.Drawing.Size(110, 16);
			this.lbAddress.TabIndex = 0;
			this.lbAddress.Text = rm.GetString("DeviceAddress");
			// 
			// tbAddress
			// 
			this.tbAddress.Location = new System.Drawing.Point(130, 12);
			this.tbAddress.Name = "tbAddress";
			this.tbAddress.Size = new System.Drawing.Size(150, 20);
			this.tbAddress.TabIndex = 1;
			// 
			// DeviceControl
			// 
			this.Controls.Add(this.tbAddress);
			this.Controls.Add(this.lbAddress);
			this.Name = "DeviceControl";
			this.Size = new System.Drawing.Size(400, 200);
			this.ResumeLayout(false);

		}
		#endregion

		#region overrides
		public override uint DoDataExchange(bool bSave)
		{
			// デバイスアドレス
			DDX_Text(bSave, tbAddress, string.Format("[device],{0}", "address"));
			return 0;
		}
		#endregion overrides
	}
}

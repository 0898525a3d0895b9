/*
 * Acts as the driver's property entry point, where NewGUI maps a group string to a settings
 * control and hands it the driver's API object and group. For "guimachinelan" it reads the
 * SelectedPlatform value and builds the HGP variant when bit 0x20 is set. GetPropertySummary
 * builds a fresh control for a summary key and returns that control's summary. The name methods
 * read strings from the String resource set under this namespace.
 */
using System;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.KEY_KETH
{
	/// <summary>
	/// DriverProperty の概要の説明です。
	/// </summary>
	public class DriverProperty : BradeVel.BaseClasses.EditDriver.DriverProperty
	{
		public DriverProperty(){}

		public override BradeVel.BaseClasses.EditDriver.IDriverControl NewGUI(uint DriverID, string Group)
		{
			IDriverControl ctrl = null;

			if(Group == "guiportlan"){
				ctrl = new KEY_KETH.PortLANControl();
			}
			else if(Group == "guimachinelan"){
				IDriverAPIs api = DriverAPIs(DriverID);
				if (IsHandyGPSelected(api))
				{
					ctrl = new KEY_KETH.MachineLANControlHGP();
					
				}
				else
				{
					ctrl = new KEY_KETH.MachineLANControl();
				}
			}
			else if(Group == "guibitdevice"){
				ctrl = new KEY_KETH.DeviceControl();
			}
			else if(Group == "guiworddevice"){
				ctrl = new KEY_KETH.DeviceControl();
			}
			else if(Group == "guidsystemdevice"){
				ctrl = new KEY_KETH.DeviceControl();
			}
			// Unknown groups end here with null, and GetPropertySummary relies on that for keys it
			// does not handle.
			if(ctrl == null) return null;
			
			((DriverControl)ctrl).DriverAPIs	= DriverAPIs(DriverID);
			((DriverControl)ctrl).Group  		= Group;

			return ctrl;
		}

		public override uint InQuiry(uint DriverID, string Key)
		{
			return base.InQuiry (DriverID, Key);
		}

		public override object GetPropertySummary(uint DriverID, string strKey)
		{
			DriverControl driver = null;
			switch(strKey)
			{
				case "[node,summary]":
					driver = NewGUI(DriverID, "guimachinelan") as DriverControl;
					break;
				case "[lan,summary]":
					driver = NewGUI(DriverID, "guiportlan") as DriverControl;
					break;
			}

			// Keys other than the two summary keys leave driver null and return null.
			if(driver == null)	return null;
			return driver.GetSummary();
		}

		public override object GetPropertyName(uint DriverID)
		{
			// The resource base name is the namespace followed by ".String", loaded from this
			// assembly.
			string strSpace		= string.Format("{0}.String",this.GetType().Namespace);
			System.Resources.ResourceManager res	= new System.Resources.ResourceManager(strSpace,System.Reflection.Assembly.GetExecutingAssembly());

			return	res.GetString("Name");
		}

		public override object GetPropertyMakerName(uint DriverID)
		{
			string strSpace		= string.Format("{0}.String",this.GetType().Namespace);
			System.Resources.ResourceManager res	= new System.Resources.ResourceManager(strSpace,System.Reflection.Assembly.GetExecutingAssembly());

			return	res.GetString("MakerName");
		}

		/// <summary>
		/// Handy GP 設定かどうかを判定する
		/// </summary>
		/// <param name="api"></param>
		/// <returns></returns>
		public static bool IsHandyGPSelected(IDriverAPIs api)
		{
			bool ret = false;
			try
			{
				// Any exception while reading or parsing counts as not selected. For example, "33"
				// is 0x21, which has bit 0x20 set, so it returns true.
				uint val = Convert.ToUInt32(api["SelectedPlatform"].ToString());
				if ((val & 0x20) != 0)
				{
					ret = true;
				}
			}
			catch
			{
				ret = false;
			}
			return ret;
		}
	}

	///	<summary>
	///	データ項目構造体
	///	</summary>
	public struct ListItem
	{
		public uint		uiID;				// id
		public string	sIPAddress;			// IPアドレス
		public uint		uiPortNo;			// ポート番号
	}
}

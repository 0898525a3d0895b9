// Stands in for the screen editor's driver SDK: the base of every settings panel. It moves
// settings between the store and the panel's controls (DDX), builds the summary text and
// puts the driver's defaults back.
using System;
using System.Collections;
using System.Resources;
using System.Windows.Forms;
using BradeVel.BaseClasses.EditDriver.Interface;

namespace BradeVel.BaseClasses.EditDriver
{
	public class DriverControl : UserControl, IDriverControl
	{
		protected IDriverAPIs m_api;
		protected Hashtable m_TitleTbl = new Hashtable();
		protected Hashtable m_FooterTbl = new Hashtable();
		protected string m_strSummary = "";
		protected bool m_IsSummary;
		protected ResourceManager m_rmString = new ResourceManager(
			"BradeVel.BaseClasses.EditDriver.Strings", typeof(DriverControl).Assembly);

		public IDriverAPIs DriverAPIs
		{
			get { return m_api; }
			set { m_api = value; }
		}

		public string Group { get; set; }

		/// <summary>The title of the window that shows the panel, for its message boxes.</summary>
		private string Title
		{
			get { return FindForm() == null ? "" : FindForm().Text; }
		}

		public virtual uint DoDataExchange(bool bSave)
		{
			return 0;
		}

		protected void DDX_Text(bool bSave, Control ctrl, string strKey)
		{
			if (bSave)
			{
				m_api[strKey] = ctrl.Text;
				return;
			}
			NumericUpDown upDown = ctrl as NumericUpDown;
			if (upDown != null)
			{
				upDown.Value = decimal.Parse(m_api[strKey].ToString());
			}
			else
			{
				ctrl.Text = m_api[strKey].ToString();
			}
			if (m_IsSummary)
			{
				AddSummary(strKey, ctrl.Text);
			}
		}

		/// <summary>The combo's index i stands for values[i] in the store.</summary>
		protected void DDX_Combo(bool bSave, string strCtrlName, string strKey, string[] values)
		{
			ComboBox combo = (ComboBox)Controls.Find(strCtrlName, true)[0];
			if (bSave)
			{
				m_api[strKey] = values[combo.SelectedIndex];
				return;
			}
			combo.SelectedIndex = Array.IndexOf(values, m_api[strKey].ToString());
			if (m_IsSummary)
			{
				AddSummary(strKey, combo.Text);
			}
		}

		protected void DDX_Check(bool bSave, CheckBox check, string strKey)
		{
			if (bSave)
			{
				m_api[strKey] = check.Checked ? "1" : "0";
				return;
			}
			check.Checked = m_api[strKey].ToString() == "1";
			if (m_IsSummary)
			{
				AddSummary(check.Text, check.Checked ? "ON" : "OFF");
			}
		}

		public virtual void AddSummary(string strTitle, string strValue)
		{
			if (m_strSummary.Length > 0)
			{
				m_strSummary += ",";
			}
			string title = strTitle;
			if (m_TitleTbl[strTitle] != null)
			{
				title = m_TitleTbl[strTitle].ToString();
			}
			m_strSummary += (title + "=" + strValue);
			if (m_FooterTbl[strTitle] != null)
			{
				m_strSummary += m_FooterTbl[strTitle].ToString();
			}
		}

		/// <summary>Loads the panel from the store and returns "title=value,title=value".</summary>
		public string GetSummary()
		{
			m_strSummary = "";
			m_IsSummary = true;
			try
			{
				DoDataExchange(false);
			}
			finally
			{
				m_IsSummary = false;
			}
			return m_strSummary;
		}

		public uint SetDefaultValue(bool bConfirm)
		{
			return SetDefaultValue(bConfirm, Title);
		}

		/// <summary>Asks first when bConfirm is set; Cancel gives 0xFFFFFFFF and changes nothing.</summary>
		public virtual uint SetDefaultValue(bool bConfirm, string strTitle)
		{
			if (bConfirm && DialogResult.Cancel == MessageBox.Show(this, m_rmString.GetString("QuestionDefault"), strTitle,
																	MessageBoxButtons.OKCancel,
																	MessageBoxIcon.Question,
																	MessageBoxDefaultButton.Button2))
			{
				return 0xFFFFFFFF;
			}
			return SetDefaultValue();
		}

		/// <summary>Puts the driver's defaults back into the store and reloads the panel.</summary>
		public uint SetDefaultValue()
		{
			((RstFile)m_api).SetDefault();
			return DoDataExchange(false);
		}

		protected void ShowRangeError(string strRange)
		{
			MessageBox.Show(this, string.Format(m_rmString.GetString("RangeError"), strRange),
							Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
}

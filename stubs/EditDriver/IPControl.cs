// Stands in for the screen editor's driver SDK: a dotted IP address entry of four octet boxes.
using System;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public class IPControl : UserControl
	{
		private TextBox[] m_Octets = { new TextBox(), new TextBox(), new TextBox(), new TextBox() };

		public IPControl()
		{
			for (int i = 0; i < m_Octets.Length; i++)
			{
				m_Octets[i].MaxLength = 3;
				m_Octets[i].SetBounds(i * 40, 0, 30, 20);
				Controls.Add(m_Octets[i]);
				if (i > 0)
				{
					Label dot = new Label();
					dot.Text = ".";
					dot.SetBounds(i * 40 - 10, 0, 10, 20);
					Controls.Add(dot);
				}
			}
		}

		/// <summary>The address as "a.b.c.d", each part as typed.</summary>
		public override string Text
		{
			get { return string.Join(".", Array.ConvertAll(m_Octets, box => box.Text)); }
			set
			{
				string[] parts = (value ?? "").Split('.');
				for (int i = 0; i < m_Octets.Length; i++)
				{
					m_Octets[i].Text = i < parts.Length ? parts[i] : "";
				}
			}
		}
	}
}

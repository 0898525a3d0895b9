// Stands in for the screen editor's driver SDK: the settings store, a plain key=value file
// read over the driver's defaults file and saved back. Keys are compared as written.
using System.Collections;
using System.IO;

namespace BradeVel.BaseClasses.EditDriver.Interface
{
	public class RstFile : IDriverAPIs
	{
		private Hashtable m_Defaults = new Hashtable();
		private Hashtable m_Values;
		private string m_FileName;

		public RstFile(string strDefaultFile, string strFileName)
		{
			Read(strDefaultFile, m_Defaults);
			m_Values = (Hashtable)m_Defaults.Clone();
			m_FileName = strFileName;
			if (File.Exists(strFileName))
			{
				Read(strFileName, m_Values);
			}
		}

		public object this[string key]
		{
			get { return m_Values[key]; }
			set { m_Values[key] = value; }
		}

		/// <summary>Puts the driver's defaults back; keys the defaults file lacks stay.</summary>
		public void SetDefault()
		{
			foreach (DictionaryEntry entry in m_Defaults)
			{
				m_Values[entry.Key] = entry.Value;
			}
		}

		public void Save()
		{
			ArrayList keys = new ArrayList(m_Values.Keys);
			keys.Sort(System.StringComparer.Ordinal);
			using (StreamWriter sw = new StreamWriter(m_FileName, false))
			{
				foreach (string key in keys)
				{
					sw.WriteLine(key + "=" + m_Values[key]);
				}
			}
		}

		private static void Read(string strFileName, Hashtable table)
		{
			foreach (string line in File.ReadAllLines(strFileName))
			{
				int iPos = line.IndexOf('=');
				if (iPos > 0)
				{
					table[line.Substring(0, iPos)] = line.Substring(iPos + 1);
				}
			}
		}
	}
}

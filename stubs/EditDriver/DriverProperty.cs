// Stands in for the screen editor's driver SDK: the driver's entry point that the host calls.
using System.Collections;

namespace BradeVel.BaseClasses.EditDriver
{
	public abstract class DriverProperty
	{
		private static Hashtable m_Stores = new Hashtable();

		/// <summary>The host opens a driver's settings store before it asks the driver for panels.</summary>
		public static void OpenDriver(uint DriverID, IDriverAPIs api)
		{
			m_Stores[DriverID] = api;
		}

		public IDriverAPIs DriverAPIs(uint DriverID)
		{
			return (IDriverAPIs)m_Stores[DriverID];
		}

		public abstract IDriverControl NewGUI(uint DriverID, string Group);

		/// <summary>The stand-in host has nothing to answer, so every inquiry gives 0.</summary>
		public virtual uint InQuiry(uint DriverID, string Key)
		{
			return 0;
		}

		public abstract object GetPropertySummary(uint DriverID, string strKey);

		public abstract object GetPropertyName(uint DriverID);

		public abstract object GetPropertyMakerName(uint DriverID);
	}
}

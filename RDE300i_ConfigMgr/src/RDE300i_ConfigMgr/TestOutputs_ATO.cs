using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Win32;
using static Fenmelin.RDE300i_Library.RDE300iRegisters;


namespace RDE300i_ConfigMgr
{
	public class OutputsTabIndexer  //instantiate a separate instance for EACH device no matter how many tabs are in use
	{
		public int deviceOffset = 0;  //if this device is the only device in use, this is zero, else it indicates the number of plugins before the first one
		public bool isEngTab = false; //if filled, indicates this instance of this class is dedicated to Eng Info tab and should refrence the RDE300i instead of the spec table
		public bool isMe = false;     //allows us to run chromacity specific code if the calls are for that device
		/// <summary>
		/// Left at the enum's zero value until assigned.
		/// </summary>
		internal ATONODEVICES tabDevice;
	}

	internal class OutputsSectionAppender
	{
		/// <summary>
		/// Holds the caller's nested lists and table by reference rather than as copies, so rows
		/// appended through this object land in the caller's table, and later changes by the caller
		/// show here.
		/// </summary>
		internal OutputsSectionAppender(int numDevices, ATONODEVICES device, List<List<RegisterAddress>> refNestedLists, System.Data.DataTable dtable)
		{
			this.numDevices = numDevices;
			this.device = device;
			this.refNestedLists = refNestedLists;
			this.dtable = dtable;
		}
		internal int numDevices;
		internal ATONODEVICES device;
		internal List<List<RegisterAddress>> refNestedLists;
		internal System.Data.DataTable dtable;
	}

	public class AuxDeviceInfo
	{
		/// <summary>
		/// Stores the arguments as given, with no range or null checks.
		/// </summary>
		public AuxDeviceInfo(int modbusAddress, RegisterAddress serialNumRegister, string deviceName)
		{
			this.modbusAddress = modbusAddress;
			this.serialNumRegister = serialNumRegister;
			this.deviceName = deviceName;
		}
		public int modbusAddress;
		public RegisterAddress serialNumRegister;
		public string deviceName;

	}
}

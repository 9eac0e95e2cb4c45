/*
 * Describes a family of devices: listing the registered units and the main one, searching for
 * connected units, setting the table database path and checking for updates.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using System.Xml.Serialization;
using KSuiteService;

namespace KSuiteCommon.Devices
{
	public interface IDeviceClass
	{
		string ClassName { get; }
		
		IEnumerable<IDevice> GetDevices();
		IDevice GetMainDevice();
		void SetDBFamTableDataPath(string path);
		
		bool CheckForUpdates(List<s_UPDFILEINFO> io_fileList);
		
		IEnumerable<IDevice> SearchForConnectedDevices();

		void ActivateMainDevice();
	}
}

/*
 * Supplies the startup and update directories and the status monitor used by device code.
 */
namespace KSuiteCommon.Devices
{
	public interface IDeviceManagerSettings
	{
		string ApplicationStartupDirectory { get; }
		
		string UpdateDirectory { get; }
		
		IStatusMonitor StatusMonitor { get; }
	}
}

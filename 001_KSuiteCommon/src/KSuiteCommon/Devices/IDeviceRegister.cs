/*
 * Looks up registered devices by serial number, by main-device role and by concrete type. The
 * generic forms are constrained to IDevice classes, so callers such as KTagDeviceClass get typed
 * results without casting.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

namespace KSuiteCommon.Devices
{
	/// <summary>
	/// Interface for device register.
	/// </summary>
	public interface IDeviceRegister
	{
		IEnumerable<IDevice> Devices { get; }
		IDevice GetDevice(string i_serialNumber);
		TDevice GetDevice<TDevice>(string i_serialNumber) where TDevice : class, IDevice;

        TDevice GetMainDevice<TDevice>() where TDevice : class, IDevice;
		
		IDevice MainDevice { get; }

        IEnumerable<IDevice> GetDevices();
        IEnumerable<TDevice> GetDevices<TDevice>() where TDevice : class, IDevice;
        Boolean HasDevices();
        Boolean HasDevices<TDevice>() where TDevice : class, IDevice;

        TDeviceClass GetDeviceClass<TDeviceClass>()
            where TDeviceClass : class, IDeviceClass;
	}
}

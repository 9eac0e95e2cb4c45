/*
 * Exception type for device connection failures, whose three standard constructors hand their
 * arguments straight to Exception.
 */
using System;
namespace KSuiteCommon.Devices
{
    public class DeviceConnectionException : Exception
	{
		public DeviceConnectionException()
			: base()
		{
		}

		public DeviceConnectionException(string message)
			: base(message)
		{
		}

        public DeviceConnectionException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}

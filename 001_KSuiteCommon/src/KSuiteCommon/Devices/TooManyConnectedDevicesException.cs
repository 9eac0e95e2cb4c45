/*
 * Exception type for device-count errors, offering the three usual Exception constructors.
 */
using System;

namespace KSuiteCommon.Devices
{
    public class TooManyConnectedDevicesException : Exception
    {
        public TooManyConnectedDevicesException()
        {
        }

        public TooManyConnectedDevicesException(string message)
            : base(message)
        {
        }

        public TooManyConnectedDevicesException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

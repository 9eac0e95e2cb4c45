/*
 * Exception type for device errors, with the three standard Exception constructors.
 */
using System;

namespace KSuiteCommon.Devices
{
    public class NoValidDeviceException : Exception
    {
        public NoValidDeviceException()
        {
        }

        public NoValidDeviceException(string message) : base(message)
        {
        }

        public NoValidDeviceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

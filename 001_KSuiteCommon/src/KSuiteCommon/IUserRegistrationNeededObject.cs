/*
 * Marks objects that own a UserRegistrationController, as KTagDeviceClass does.
 */
using KSuiteCommon.Devices;

namespace KSuiteCommon
{
    internal interface IUserRegistrationNeededObject
    {
        UserRegistrationController UserRegistrationController { get; }
    }
}

/*
 * Fetches registered-user data through the main device. The device reference is read once when the
 * object is built. UserDataFromDevice asks the web service only after the device signature check
 * succeeds; otherwise, or when there is no device, it returns a fresh s_DATA.
 */
namespace KSuiteCommon
{
    using System.Windows.Forms;

    using KSuiteCommon.Devices;

    using global::KSuiteService; 

    public class ReturnUserDataFromDevice
    {
        private IDevice _device;
        public ReturnUserDataFromDevice(DeviceManager i_deviceManager)
        {
            this._device = i_deviceManager.MainDevice;
        }

        public s_DATA UserDataFromDevice()
        {
            s_DATA toret = new s_DATA();
            if (this._device != null)
            {

                IUserRegistrationCheck s_web = this._device.UserRegistrationWebService;

                // The wait cursor stays up while the device and web service calls run.
                Cursor.Current = Cursors.WaitCursor;

                if (this._device.GetDeviceSignature(s_web))
                {
                    toret = s_web.GetRegisteredUserInfo();
                }

                Cursor.Current = Cursors.Default;
            }

            return toret;
        }
    }
}

using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using Ionic.Zip;
using KSuiteCommon.Devices;
using KSuiteService;
using log4net;

namespace KSuiteCommon
{
	//
	// Summary:
	//     Provides data for the event raised when user registration is needed,
	public class UserRegistrationNeededEventArgs : EventArgs
	{
		/// <summary>
		/// Set by the event handler and passed to RegisterUser with the user details.
		/// </summary>
		public string LogoImageFilePath;
		public string DeviceSerialNumber;
        public s_DATA? UserInfo = null;

	}


	public class UserRegistrationController
	{
		//
		// Summary:
		//     Represents the method that will handle the event raised when user registration
		//     is needed.
		//
		// Parameters:
		//   sender:
		//     The source of the event.
		//
		//   e:
		//     An System.EventArgs that contains the event data.
		public delegate void UserRegistrationNeededEventHandler(object sender, UserRegistrationNeededEventArgs e);

		/// <summary>
		/// Occurs when user registration is needed.
		/// </summary>
		public event UserRegistrationNeededEventHandler UserRegistrationNeeded;
		public void FireUserRegistrationNeeded(object i_sender, UserRegistrationNeededEventArgs i_args)
		{
            if (UserRegistrationNeeded != null)
				UserRegistrationNeeded(i_sender, i_args);
		}


		// Return true if the user is registered. Otherwise, return false.
		public bool CheckUserRegistration(IUserRegistrationCheck i_wsUserRegistration, string i_serialNumber, IDevice i_device, IDeviceRegister i_deviceRegister, IStatusMonitor i_statusMonitor = null)
		{
			// These must be set before any web call, since CheckProduct and RegisterUser act on
			// the product and package set here.
			i_wsUserRegistration.SetMessageHandle(IntPtr.Zero);
			i_wsUserRegistration.SetProductID(i_serialNumber);
			i_wsUserRegistration.SetPackageID("KSUITE");

			if (i_wsUserRegistration.IsInternetAvailable())
			{
				int res = i_wsUserRegistration.CheckProduct();
				if (res < 0)
				{
					return false; // Server Closed
				}
				else if (res == 1)
				{
					bool ret = UpdateUserRegistration(i_wsUserRegistration, i_serialNumber, i_statusMonitor, i_device, i_deviceRegister, null);
					return ret;
				}
			}
			else
			{
				return false; // no internet!    
			}

			return true;
		}

		/// <summary>
		/// The result only tells whether a handler supplied user details. A non-zero RegisterUser
		/// result still returns true and only skips the confirmation message.
		/// </summary>
		public bool UpdateUserRegistration(IUserRegistrationCheck i_wsUserRegistration, string i_serialNumber, IStatusMonitor i_statusMonitor, IDevice i_device, IDeviceRegister i_deviceRegister, s_DATA? i_userInfo)
		{
			bool done = true;

			UserRegistrationNeededEventArgs args = new UserRegistrationNeededEventArgs();
            if(i_userInfo != null)
                args.UserInfo = i_userInfo;

		    args.DeviceSerialNumber = i_serialNumber;
			// Handlers fill UserInfo and LogoImageFilePath on args. With no subscriber, UserInfo
			// keeps the passed value, so a null i_userInfo gives false.
			this.FireUserRegistrationNeeded(this, args);

		    if (args.UserInfo == null)
		    {
		        done = false;
		    }
		    else
		    {

                s_DATA sUsr = args.UserInfo.Value;

                // The device signature is loaded into the web service object before RegisterUser
                // sends the registration.
                i_device.GetDeviceSignature(i_wsUserRegistration);

				int res = i_wsUserRegistration.RegisterUser(ref sUsr, args.LogoImageFilePath);

				if (res == 0 && i_statusMonitor != null)
					i_statusMonitor.SignalMessage("IDS_CONFIRM_REG", true);
			}

			return done;
		}
	}
}

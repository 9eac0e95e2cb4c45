/*
 * Defines what the application needs from one connected unit: identity (location, serial number as
 * text and as integer, client and group codes), connection control, reset and clock setting,
 * firmware and ABL updates, registration checks, and operations run against web services that are
 * either passed in or exposed as properties.
 */
using System;
using KSuiteService;

namespace KSuiteCommon.Devices
{
	/// <summary>
	/// Interface for devices.
	/// </summary>
	public interface IDevice
	{
        #region Properties
		uint LocationID { get; }
		
		string SerialNumber { get; set; }
		uint SerialNumberInteger { get; set; }

		string ClientCode { get; }
		string GroupCode { get; }

        bool isSupportedVersion { get; }
		
		IDeviceClass DeviceClass { get; }
    	#endregion
        
        /// <summary>
        /// When the reset flag is omitted, calls made through this interface pass false, because C#
        /// takes default arguments from the declared type at the call site.
        /// </summary>
        bool Connect(bool i_withReset = false);
		bool Disconnect();
		bool CheckConnection();
		
		/// <summary>
		/// Perform a reset.
		/// </summary>
		void Reset();
		
		void OnRegistration(IDeviceRegister i_register);
		
		void SetTimeDate();
		
		bool CheckForFWUpdates();
		bool InstallFWUpdates();
		
		void CheckAndUpdateABL(ISubscriptionInfoService i_ws);

		bool CheckUserRegistration();
							
		bool GetDeviceSignature(ISecurityService i_wsSecurityService);
        bool GetDeviceOTP(ISecurityService i_wsSecurityService);

        void DisposeWebService();
        ISecureDownload SecureDownloadWebService { get; }
        ISecurityService SecurityWebService { get; }
        IUserRegistrationCheck UserRegistrationWebService { get; }
        IEmailCheckWebService EmailCheckWebService { get; }

        ISubscriptionInfoService SubscriptionService { get; }

        bool LoadABL();
		
        void Terminate(Boolean i_stopThread);

        String GetDeviceFirmwareVersion(ISecurityService i_wsSecurityService);

        int SeedAndKey(ISecurityService i_wsSecurityService);

        void Sbfk(ISecurityService i_wsSecurityService);
	}
}

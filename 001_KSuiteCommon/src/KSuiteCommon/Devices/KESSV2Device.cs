/*
 * Wraps one connected device of the KESSV2 kind behind IDevice. A KESSCommunication channel
 * (m_commKESS) talks to the hardware, and KSuiteKessServices and KSuiteKV2ProtServices objects
 * talk to the server. Cached device info (m_deviceInfo) is filled at construction and refreshed by
 * UpdateDeviceInfoFromDevice; it drives the serial number, the version gates and what is reported
 * upstream. Server calls that need authorization go first through GetDeviceSignature and
 * GetDeviceOTP, which share a signature reused for ten minutes. Firmware work runs as
 * CheckForFWUpdates (registration check, version query, download into
 * DeviceManagerSettings.UpdateDirectory, GOS and ABL update), then InstallFWUpdates pushes the
 * downloaded files to the device. The certificate and seed-key exchanges flag their progress on
 * m_WUT, so StartWakeUpThread (run by OnRegistration) must come before them.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Threading;

using KSuiteCommon.Devices.Kess;

using KSuiteGlobals;
using KESSCommunication;


namespace KSuiteCommon.Devices
{
    /// <summary>
    /// <c>IDevice</c> implementing the KESS v2 interface.
    /// </summary>
    [Serializable]
    public class KESSV2Device : IDevice, IUserRegistrationNeededObject, ISerializable
    {
        /// <summary>
        /// Number of digits GetDeviceGOSVersion places after the decimal point it inserts into the
        /// server's version string.
        /// </summary>
        private static readonly Int32 DEVICE_VERSION_DIGITS_AFTER_POINT = 3;

        /// <summary>
        /// Keys under which GetObjectData stores, and the deserialization constructor reads back,
        /// the location and the device info; both sides must use the same names.
        /// </summary>
        private static readonly String SERIALIZATION_LOCATIONID_NAME = "LocationID";
        private static readonly String SERIALIZATION_DEVICEINFO_NAME = "DeviceInfo";

        /// <summary>
        /// Time of the last signature the server accepted. DateTime.MinValue means none yet or that
        /// the last attempt failed, and either case makes MakeSignature start new seed rounds.
        /// </summary>
        DateTime m_signatureLastTimeStamp = DateTime.MinValue;
        /// <summary>
        /// Last buffer signed by MakeSignature, resent unchanged while fewer than ten minutes have
        /// passed since m_signatureLastTimeStamp.
        /// </summary>
        private byte[] m_signature = null;

        /// <summary>
        /// Device's <c>IDeviceManagerSettings</c>.
        /// </summary>
        public IDeviceManagerSettings DeviceManagerSettings { get; internal set; }

        /// <summary>
        /// Device's <c>IDeviceRegister</c>.
        /// </summary>
        public IDeviceRegister DeviceRegister { get; internal set; }

        private UInt32 m_locationID;
        /// <summary>
        /// Device's LocationID.
        /// </summary>
        public UInt32 LocationID
        {
            get
            {
                return m_locationID;
            }
            private set
            {
                // Assigning a location at once calls KESSConnectID on m_commKESS with the new
                // value, so both constructors open the channel as they set it. m_commKESS is a
                // field initializer and therefore exists before any constructor body runs.
                m_locationID = value;
                m_commKESS.KESSConnectID(LocationID);
            }
        }

        /// <summary>
        /// Starts empty and is normally filled through SerialNumberInteger by SetDeviceInfo.
        /// </summary>
        private String m_serialNumber = "";

        /// <summary>
        /// Device's serial number.
        /// </summary>
        public String SerialNumber
        {
            get
            {
                return m_serialNumber;
            }
            set
            {
                m_serialNumber = value;
            }
        }

        /// <summary>
        /// Device's Serial Number as a <c>uint</c>.
        /// </summary>
        public UInt32 SerialNumberInteger
        {
            get
            {
                // Drops the first character, whatever it is, and parses the rest as hexadecimal,
                // e.g. "K00001A2B" gives 0x1A2B = 6699. An empty serial makes Substring throw, and
                // more than eight hex digits overflow UInt32.
                return UInt32.Parse(m_serialNumber.Substring(1), System.Globalization.NumberStyles.HexNumber);
            }
            set
            {
                // Formats as K plus eight uppercase hex digits with leading zeros, so 6699 becomes
                // "K00001A2B", which the getter parses back to the same number.
                m_serialNumber = String.Format("K{0:X8}", value);
            }
        }

        /// <summary>
        /// Null until SetDeviceInfo runs. The public text properties below check for null and
        /// return defaults, but DeviceInfo does not.
        /// </summary>
        private KESSCommunication.KESSCommunication.s_DeviceInfo? m_deviceInfo = null;

        private KESSCommunication.KESSCommunication.s_DeviceInfo DeviceInfo
        {
            get
            {
                // Reading Value while m_deviceInfo is null throws InvalidOperationException, so
                // every caller of DeviceInfo relies on the info already being set, as the main
                // constructor does.
                return m_deviceInfo.Value;
            }
        }

        /// <summary>
        /// Client code handling this device's license.
        /// </summary>
        public String ClientCode
        {
            get
            {
                if (m_deviceInfo.HasValue == false)
                    return "";

                // The char array becomes a string as it is, including any trailing NUL characters;
                // UpdateDatabankGOSVersion trims them, these properties do not.
                return new String(m_deviceInfo.Value.ClientCode);
            }
        }

        /// <summary>
        /// Group code handling this device's license.
        /// </summary>
        public String GroupCode
        {
            get
            {
                if (m_deviceInfo.HasValue == false)
                    return "";

                return new String(m_deviceInfo.Value.GroupCode);
            }
        }

        /// <summary>
        /// Kess device is slave: true/false
        /// </summary>
        public Boolean IsSlave
        {
            get
            {
                if (m_deviceInfo.HasValue == false)
                    return false;

                return m_deviceInfo.Value.IsSlave;
            }
        }

        /// <summary>
        /// Gos version for the Kess device.
        /// </summary>
        public String GosVersion
        {
            get
            {
                if (m_deviceInfo.HasValue == false)
                    return "";

                return new String(m_deviceInfo.Value.GosVersion);
            }
        }

        /// <summary>
        /// Gos version of current device is supported
        /// </summary>
        public Boolean isSupportedVersion
        {
            get
            {
                // Without device info the version counts as unsupported. Otherwise the same 6.000
                // gate that CheckForFWUpdates applies before any online update decides.
                if (m_deviceInfo.HasValue == true)
                {
                    if (VersionUtility.IsVersionHigherThan(new string(DeviceInfo.GosVersion), "6.000", true) == false)
                        return false;
                    else 
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Created once per device and kept for its lifetime; CheckUserRegistration passes the
        /// device itself to it.
        /// </summary>
        private UserRegistrationController m_userRegistrationController = new UserRegistrationController();
        /// <summary>
        /// The object responsible for controlling and handling user registration.
        /// </summary>
        public UserRegistrationController UserRegistrationController
        {
            get
            {
                return m_userRegistrationController;
            }
        }

        /// <summary>
        /// The <c>IDeviceClass</c> responsible for the construction of this device.
        /// </summary>
        public IDeviceClass DeviceClass
        {
            get
            {
                // Looked up from the register on every read, so DeviceRegister must be set; the
                // deserialization constructor leaves it null.
                return DeviceRegister.GetDeviceClass<KESSV2DeviceClass>();
            }
        }

        /// <summary>
        /// Main hardware channel shared by the device operations in this class; CheckConnection and
        /// MakeSignature create their own short-lived KESSCommunication instances instead.
        /// </summary>
        private KESSCommunication.KESSCommunication m_commKESS = new KESSCommunication.KESSCommunication();
        /// <summary>
        /// Set by StartWakeUpThread. The certificate and seed-key methods dereference it, so
        /// OnRegistration or StartWakeUpThread must have run before they are called.
        /// </summary>
        private KESSWakeUpThread m_WUT;

        /// <summary>
        /// Each call builds a new KESSWakeUpThread object and replaces the reference held in m_WUT.
        /// </summary>
        public void StartWakeUpThread() { m_WUT = new KESSWakeUpThread(); }
        /// <summary>
        /// Only requests a stop and keeps the reference, so the exchange methods still reach the
        /// same object afterwards; a new thread needs another StartWakeUpThread call.
        /// </summary>
        public void StopWakeUpThread() { if (m_WUT != null) m_WUT.RequestStop(); }

        public void Terminate(Boolean i_stopThread)
        {
            // Stopping the thread is optional, so a caller can disconnect and leave the thread
            // running; the channel is closed in either case.
            if (i_stopThread)
                StopWakeUpThread();
            Disconnect();
        }

        /// <summary>
        /// Constructor. Builds a new KESSV2Device instance.
        /// </summary>
        /// <param name="i_locationID">The LocationID of this device.</param>
        public KESSV2Device(UInt32 i_locationID, KESSCommunication.KESSCommunication.s_DeviceInfo i_deviceInfo, IDeviceManagerSettings i_deviceManagerSettings, IDeviceRegister i_deviceRegister)
        {
            // LocationID goes first because its setter opens the channel. SetDeviceInfo then
            // derives the serial number before storing the info itself.
            LocationID = i_locationID;
            SetDeviceInfo(i_deviceInfo);
            DeviceManagerSettings = i_deviceManagerSettings;
            DeviceRegister = i_deviceRegister;
        }

        /// <summary>
        /// Works when an <c>IDevice</c> is registered in the system.
        /// </summary>
        /// <param name="i_register"></param>
        public void OnRegistration(IDeviceRegister i_register)
        {
            // Registration starts the wake-up thread that the certificate and seed-key exchanges
            // use.
            StartWakeUpThread();
        }

        /// <summary>
        /// Remembers a successful registration check for the lifetime of this instance; an offline
        /// result is never stored here.
        /// </summary>
        private Boolean m_isDeviceUserRegistered = false;

        private void SetDeviceInfo(KESSCommunication.KESSCommunication.s_DeviceInfo i_deviceInfo)
        {
            // The serial number comes from KessSerialNumber, so SerialNumber and m_deviceInfo
            // change together.
            SerialNumberInteger = i_deviceInfo.KessSerialNumber;
            m_deviceInfo = i_deviceInfo;
        }

        private void UpdateDeviceInfoFromDevice()
        {
            // KESSInfo reads fresh data into m_commKESS.DeviceInfo, which is then copied into this
            // object's cache. This is the only path that refreshes the cache after construction.
            m_commKESS.KESSInfo();
            SetDeviceInfo(m_commKESS.DeviceInfo);
        }

        /// <summary>
        /// [THIS METHOD IS OVERRIDEN!] Returns a descriptive <c>string</c> of this device.
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            return String.Format("KESSV2Device [{0}]", SerialNumber);
        }

        /// <summary>
        /// Sets the Date and Time on the Kess Device.
        /// </summary>
        public void SetTimeDate()
        {
            m_commKESS.KESSSetTimeDate();
        }

        /// <summary>
        /// Checks if there are any updates for the current Kess.
        /// </summary>
        /// <returns></returns>
        public Boolean CheckForFWUpdates()
        {
            IntPtr messageHandle = new IntPtr();

            // Returns false only when the registration check fails. Unsupported firmware, no
            // Internet or a failed GOS update all still return true, and exceptions from device or
            // service calls propagate, with the using block disposing the service.
            using (KSuiteService.KSuiteKessServices wsKESS = CreateKESSV2Webservice("KESSV2GOSKSUITESEED"))
            {
                wsKESS.SetMessageHandle(messageHandle);

                DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_SEARCH_FW_UPDATES", 0, true);

                // Device info is refreshed before the version checks below, so they see the
                // firmware now on the device rather than the value cached at construction.
                UpdateDeviceInfoFromDevice();

                Boolean Internet = wsKESS.IsInternetAvailable();

                // The package ID is KSUITE for the registration check and is switched to the seed
                // package before the version and download calls.
                wsKESS.SetProductID(SerialNumber);
                wsKESS.SetPackageID("KSUITE");

                if (CheckUserRegistration() == false)
                    return false;

                DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_SEARCH_FW_UPDATES", 0, true);

                // Firmware not higher than 6.000 gets a contact-support warning and no online
                // update, while the method still reports true.
                if (VersionUtility.IsVersionHigherThan(new string(DeviceInfo.GosVersion), "6.000", true) == false)
                {
                    DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_CONTACT_SUPPORT_UNSUPPORTED_VERSION", true);
                    return true;
                }

                if (Internet)
                {
                    // SendKESSInfoDevice checks for Internet again on its own before sending the
                    // CID, FTDI and boot hash.
                    SendKESSInfoDevice(wsKESS);

                    wsKESS.SetPackageID("KESSV2GOSKSUITESEED");

                    // GetDeviceGOSVersion asks for a new OTP and returns the server's version with
                    // a decimal point, or null on any failure; null ends the update quietly.
                    string NewVersion = GetDeviceGOSVersion(wsKESS);
                    if (NewVersion==null)
                        return true;

                    // Files are downloaded only when the server enables download for this serial
                    // number. UpdateGOS still runs on whatever already sits in the update
                    // directory.
                    if (CheckDownloadGOSEnabled(wsKESS))
                        DownloadGOS(messageHandle, NewVersion, DeviceManagerSettings.UpdateDirectory, wsKESS);

                    DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_UPDATE_GOS", 0, true);
                    // UpdateGOS returns false only when its OTP request fails, and in that case
                    // the ABL step is skipped.
                    if (Internet && !UpdateGOS(wsKESS))
                        return true;

                    CheckAndUpdateABL(wsKESS);
                }
            }

            return true;
        }

        /// <summary>
        /// Installs updates from the update dir on disk
        /// </summary>
        /// <returns></returns>
        public Boolean InstallFWUpdates()
        {
            // Expects CheckForFWUpdates to have filled DeviceManagerSettings.UpdateDirectory. It
            // always returns true and reports problems through the status monitor; exceptions
            // propagate.
            IntPtr messageHandle = new IntPtr();
            int ret = 0;

            using (KSuiteService.KSuiteKessServices wsKESS = CreateKESSV2Webservice("KESSV2GOSKSUITESEED"))
            {
                wsKESS.SetMessageHandle(messageHandle);
                Boolean Internet = wsKESS.IsInternetAvailable();

                Byte FlashCounter = 0xFF, CrcErrors = 0xFF;
                // Reading the ABL counters also serves as a device check: any nonzero code stops
                // installation with a firmware-error warning, and the method still returns true.
                ret = m_commKESS.KESSGetCounterABL(ref CrcErrors, ref FlashCounter);
                if (ret != 0)
                {
                    DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_FW_ERROR", true);
                    return true;
                }

                // Protocols and plugins are written first, from the update directory.
                UpdateProtocols(messageHandle, DeviceManagerSettings.UpdateDirectory);

                DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_READ_INFO", 0, true);
                MemoryStream mem = new MemoryStream();
                m_commKESS.KESSDownloadLogFiles(ref mem);
                const int MAX_LOG_FILESIZE_TO_SEND = 1048576; // 1MB
                // Logs are uploaded only when nonempty, under 1 MiB and online, after a fresh OTP:
                // 1048575 bytes is sent, 1048576 is not. The stream is disposed whether or not it
                // was sent.
                if (mem.Length > 0 && mem.Length < MAX_LOG_FILESIZE_TO_SEND)
                {
                    if (Internet)
                    {
                        wsKESS.SetPackageID("KESSV2GOSKSUITESEED");
                        GetDeviceOTP(wsKESS);

                        wsKESS.SendLog(ref mem);
                    }
                }
                mem.Dispose();

                // Each file group is written to the device from the same update directory, in this
                // fixed order.
                m_commKESS.KESSUpdateRecFiles(DeviceManagerSettings.UpdateDirectory);
                m_commKESS.KESSUpdatePwdFiles(DeviceManagerSettings.UpdateDirectory);
                m_commKESS.KESSUpdateSystemFiles(DeviceManagerSettings.UpdateDirectory);
                m_commKESS.KESSUpdateCsvFiles(DeviceManagerSettings.UpdateDirectory);

                DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_UPDATE", 0, true);

                // The firmware and application versions are reported only when online;
                // SendKESSInfoDevice does its own Internet check.
                if (Internet)
                    UpdateDatabankGOSVersion(wsKESS);

                SendKESSInfoDevice(wsKESS);
            }

            return true;
        }

        /// <summary>
        /// Sends a device signature.
        /// </summary>
        /// <param name="i_wsSecurityService"><c>ISecurityService</c> interface from Web Services.</param>
        /// <returns>true if success, false otherwise.</returns>
        public Boolean GetDeviceSignature(KSuiteService.ISecurityService i_wsSecurityService)
        {
            // Only negative codes count as failure. Zero and positive codes from MakeSignature,
            // including a positive code passed back from the service, yield true.
            int ret = MakeSignature(i_wsSecurityService);
            if (ret < 0)
            {
                DeviceManagerSettings.StatusMonitor.Debug(String.Format("KESSV2DeviceClass.MakeSignature() returned {0}", ret));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets an OTP from server.
        /// </summary>
        /// <param name="i_wsSecurityService"><c>ISecurityService</c> interface with Web Services.</param>
        /// <returns>true if success, false otherwise.</returns>
        public Boolean GetDeviceOTP(KSuiteService.ISecurityService i_wsSecurityService)
        {
            // A signature must be accepted before the OTP call. A failure at either step returns
            // false, and each step logs its own negative code.
            if (GetDeviceSignature(i_wsSecurityService) == false)
                return false;

            int ret = i_wsSecurityService.GetDeviceOTP();
            if (ret < 0)
            {
                DeviceManagerSettings.StatusMonitor.Debug(String.Format("wsKESS.GetKessOTP() returned {0}", ret));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the firmware version currently installed on device.
        /// </summary>
        /// <param name="i_wsSecurityService"><c>ISecurityService</c> interface with Web Services.</param>
        /// <returns>Currently installed firmware version or null if errors occurred.</returns>
        public String GetDeviceFirmwareVersion(KSuiteService.ISecurityService i_wsSecurityService)
        {
            // The interface is cast to the concrete KSuiteKessServices, so any other
            // ISecurityService implementation throws InvalidCastException here.
            return GetDeviceGOSVersion((KSuiteService.KSuiteKessServices)i_wsSecurityService);
        }

        private String GetDeviceGOSVersion(KSuiteService.KSuiteKessServices i_wsKESS)
        {
            String version = "";

            // Each version query asks for a new OTP first; null tells CheckForFWUpdates to stop.
            if (GetDeviceOTP(i_wsKESS) == false)
                return null;

            int ret = i_wsKESS.GetKessVersion(ref version);
            if (ret < 0)
            {
                DeviceManagerSettings.StatusMonitor.Debug(String.Format("wsKESS.GetKessVersion() returned {0}", ret));
                return null;
            }

            // Inserts a point DEVICE_VERSION_DIGITS_AFTER_POINT characters from the end, e.g.
            // "6012" becomes "6.012" and "12345" becomes "12.345". A string shorter than three
            // characters makes Insert throw.
            version = version.Insert(version.Length - DEVICE_VERSION_DIGITS_AFTER_POINT, ".");
            return version;
        }

        private Boolean CheckDownloadGOSEnabled(KSuiteService.KSuiteKessServices i_wsKESS)
        {
            // An OTP failure is treated the same as download being disabled.
            if (GetDeviceOTP(i_wsKESS) == false)
                return false;

            return i_wsKESS.IsGOSDownloadEnabled(SerialNumber);
        }


        /// <summary>
        /// Connects to this device. This establishes the communication channel between the application and the device.
        /// </summary>
        /// <returns>true if successful, false if connection could not be established.</returns>
        public Boolean Connect(Boolean i_withReset = false)
        {
            // Zero from KESSConnect means connected. Only then are the optional reset and the info
            // refresh done, in that order, so the cache reflects the device after any reset.
            int ret = m_commKESS.KESSConnect();

            if (ret == 0)
            {
                if (i_withReset)
                    Reset();

                UpdateDeviceInfoFromDevice();
            }

            return ret == 0;
        }

        /// <summary>
        /// Disconnects from this device. This terminates the communication channel between the application and the device.
        /// </summary>
        /// <returns>true if successful, otherwise false (unknown cause).</returns>
        public Boolean Disconnect()
        {
            int ret = m_commKESS.KESSDisconnect();
            return ret == 0;
        }

        /// <summary>
        /// Checks if the device is connected by connecting with a separate instance.
        /// </summary>
        /// <returns>true if device is connected, otherwise false.</returns>
        public Boolean CheckConnection()
        {
            // A separate channel probes the location and leaves m_commKESS as it is. The finally
            // block disconnects the probe whether connecting succeeded, failed or threw, and any
            // exception reads as not connected.
            KESSCommunication.KESSCommunication commKESS = new KESSCommunication.KESSCommunication();
            try
            {
                int ret = commKESS.KESSConnectID(this.LocationID);
                return ret == 0;
            }
            catch (System.Exception)
            {
                return false;
            }
            finally
            {
                commKESS.KESSDisconnect();
            }
        }

        /// <summary>
        /// Resets the device.
        /// </summary>
        public void Reset()
        {
            m_commKESS.KESSReset();
        }

        private void UpdateDatabankGOSVersion(KSuiteService.KSuiteKessServices wsKESS)
        {
            // NUL characters are trimmed from the char array before formatting, so the server
            // receives "GOS: " with the bare version, then " SW: " and the application version.
            String GOSversion = new String(DeviceInfo.GosVersion);
            String SWVersion = VersionUtility.GetCurrentVersionAlphabetical(Assembly.GetEntryAssembly());
            String logSuite = "GOS: {0} SW: {1}";

            String log = string.Format(logSuite, GOSversion.Trim(new char[] { '\0' }), SWVersion);
            wsKESS.UpdateKessDatabankVer(log);
        }

        private int SendKESSInfoDevice(KSuiteService.KSuiteKessServices i_wsKESS)
        {
            // Returns the code of the last send performed, or 0 when offline or nothing was sent;
            // a later send overwrites an earlier failure code.
            int ret = 0;

            if (i_wsKESS.IsInternetAvailable())
            {
                // Each value is sent only when present. A first CID byte of 0xFF, a zero FTDI
                // serial, or 0xFF in either of the first two boot-hash bytes marks it as absent.
                // The FTDI serial goes as eight uppercase hex digits.
                if (DeviceInfo.CID[0] != 0xFF)
                    ret = i_wsKESS.SendKessCID(DeviceInfo.CID);

                if (DeviceInfo.FTDISerial != 0)
                    ret = i_wsKESS.SendKessFTDI(DeviceInfo.FTDISerial.ToString("X8"));

                if (DeviceInfo.BootMD5[0] != 0xFF && DeviceInfo.BootMD5[1] != 0xFF)
                    ret = i_wsKESS.SendBoot(DeviceInfo.BootMD5);
            }

            return ret;
        }

        private void DownloadGOS(IntPtr i_messageHandle, String i_version, string i_updatePath, KSuiteService.KSuiteKessServices i_wsKESS)
        {
            int TotalSizes = 0, ret;
            UInt32 crc32 = 0;
            int i, k;
            byte[] buffer = null;
            string ext = "";
            string name = "";
            string KessFileName = "", AlienFileName = "";
            string reportLine;
            KSuiteService.s_UPDFILEINFO fileInfo;
            List<string> Reports = null;
            bool UpperGos = false;

            // Removes earlier protocol files and executables from the top level of the update path
            // before marking files; subfolders are left alone.
            DeleteProtocolFile(i_updatePath, "*.crp");
            DeleteProtocolFile(i_updatePath, "*.prt");
            DeleteProtocolFile(i_updatePath, "*.kprt");
            DeleteProtocolFile(i_updatePath, "*.exe");

            // UpperGos is true when the device runs a higher firmware than the server's i_version.
            // Only then is the device report read; otherwise Reports stays null, so the Reports !=
            // null branch below is the higher-firmware branch.
            UpperGos = VersionUtility.IsVersionHigherThan(new string(DeviceInfo.GosVersion), i_version, true);
            
            //GOS Superiore
            if (UpperGos == true)
            {
                DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_UPDATE_REPORT", 0, true);

                Reports = new List<string>();

                m_commKESS.KESSDownloadReport(ref Reports);
            }

            // The loop only marks files. It sets Update, may rename PathFileName, adds Size to
            // TotalSizes and writes the entry back into FilesList at the same index, so the
            // download pass below sees the changes.
            for (i = 0; i < i_wsKESS.FilesList.Count; i++)
            {
                fileInfo = i_wsKESS.FilesList[i];
                if (Reports != null)//GOS Superiore
                {
                    // An empty report marks every file except DEVICE.FMW and the .PRT, .KPRT and
                    // .CRP files, e.g. a list of DEVICE.FMW, A.DAT and B.PRT marks only A.DAT.
                    if (Reports.Count == 0)
                    {
                        if (Path.GetFileName(fileInfo.PathFileName).ToUpper().Equals("DEVICE.FMW") == false)
                        {
                            ext = Path.GetExtension(fileInfo.PathFileName).ToUpper();
                            if (ext != ".PRT" && ext != ".KPRT" && ext != ".CRP")
                            {
                                fileInfo.Update = true;
                                TotalSizes += fileInfo.Size;
                                i_wsKESS.FilesList[i] = fileInfo;
                            }
                        }
                    }
                    else
                    {
                        // With a nonempty report only .PRT, .KPRT and .CRP files are considered,
                        // and every other file, DEVICE.FMW included, is skipped.
                        ext = Path.GetExtension(fileInfo.PathFileName).ToUpper();
                        if (ext.Equals(".PRT") || ext.Equals(".KPRT") || ext.Equals(".CRP"))
                        {
                            KessFileName = Path.GetFileName(fileInfo.PathFileName);

                            //GOS Superiore
                            if (UpperGos == true)
                            {
                                // Cerca in report
                                for (k = 0; k < Reports.Count; k++)
                                {
                                    reportLine = Reports[k];
                                    // Breaking on the first line whose name matches, ignoring
                                    // case, keeps that line's alien name and CRC32 in
                                    // AlienFileName and crc32 for the checks after the loop.
                                    bool bFound = m_commKESS.KESSReportLineData(reportLine, ref name, ref AlienFileName, ref crc32);
                                    if (bFound && KessFileName.ToUpper().Equals(name.ToUpper()))
                                        break;
                                }
                                // k equal to Reports.Count means no line matched. The file is then
                                // absent from the device, so it takes the name from
                                // KessNameToAlienName and is marked.
                                if (k == Reports.Count)
                                {
                                    // Non presente in report
                                    AlienFileName = m_commKESS.KessNameToAlienName(KessFileName);
                                    fileInfo.PathFileName = Path.Combine(Path.GetDirectoryName(fileInfo.PathFileName), AlienFileName);
                                    fileInfo.Update = true;
                                    TotalSizes += fileInfo.Size;
                                    i_wsKESS.FilesList[i] = fileInfo;
                                    continue;
                                }
                                // A matching CRC32 means the device already holds this file, so it
                                // is not downloaded. Otherwise it is renamed to the alien name
                                // from its report line and marked below.
                                if (fileInfo.CRC32 == crc32)
                                    continue;

                                // Diverso in report
                                fileInfo.PathFileName = Path.Combine(Path.GetDirectoryName(fileInfo.PathFileName), AlienFileName);
                            }
                            else//GOS Normale
                            {
                                AlienFileName = m_commKESS.KessNameToAlienName(KessFileName);
                                fileInfo.PathFileName = Path.Combine(Path.GetDirectoryName(fileInfo.PathFileName), AlienFileName);
                            }

                            fileInfo.Update = true;
                            TotalSizes += fileInfo.Size;
                            i_wsKESS.FilesList[i] = fileInfo;
                        }
                    }
                }
                else
                {
                    // Without a report, DEVICE.FMW is marked under its own name, and .PRT, .KPRT
                    // and .CRP files are marked under their KessNameToAlienName names; anything
                    // else is skipped.
                    if (UpperGos == false && Path.GetFileName(fileInfo.PathFileName).ToUpper().Equals("DEVICE.FMW"))
                    {
                        fileInfo.Update = true;
                        TotalSizes += fileInfo.Size;
                        i_wsKESS.FilesList[i] = fileInfo;
                    }
                    else
                    {
                        ext = Path.GetExtension(fileInfo.PathFileName).ToUpper();
                        if (ext.Equals(".PRT") || ext.Equals(".KPRT") || ext.Equals(".CRP"))
                        {
                            KessFileName = Path.GetFileName(fileInfo.PathFileName);
                            AlienFileName = m_commKESS.KessNameToAlienName(KessFileName);
                            fileInfo.PathFileName = Path.Combine(Path.GetDirectoryName(fileInfo.PathFileName), AlienFileName);
                            fileInfo.Update = true;
                            TotalSizes += fileInfo.Size;
                            i_wsKESS.FilesList[i] = fileInfo;
                        }
                    }
                }
            }

            if (Reports != null)
                Reports.Clear();

            // Nothing is downloaded when the marked files add no size, which includes the case
            // where every marked file has Size 0.
            if (TotalSizes > 0)
            {
                foreach (KSuiteService.s_UPDFILEINFO newFileInfo in i_wsKESS.FilesList)
                    if (newFileInfo.Update)
                    {
                        name = Path.GetFileName(newFileInfo.PathFileName);

                        DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_DOWNLOADING", 0, true, name);

                        // Each download gets a buffer of the listed size and a fresh OTP. Only a
                        // zero return writes the file, and a failed download is passed over
                        // without a message.
                        buffer = new byte[newFileInfo.Size];
                        GetDeviceOTP(i_wsKESS);
                        ret = i_wsKESS.SecureDownloadFile(newFileInfo.Type, newFileInfo.PathFileName, newFileInfo.Size, ref buffer, newFileInfo.Id);
                        if (ret == 0)
                        {
                            // Only the file name is kept, so every file lands at the top of the
                            // update path, and FileMode.Create overwrites an existing file of that
                            // name.
                            string filePath = Path.Combine(i_updatePath, name);
                            string directory = Path.GetDirectoryName(filePath);

                            if (!Directory.Exists(directory))
                            {
                                Directory.CreateDirectory(directory);
                            }

                            using (FileStream outStream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
                            {
                                outStream.Write(buffer, 0, buffer.Length);
                            }
                        }
                    }

                // An empty progress message closes the downloading status after the last file.
                DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("", 0, true);
            }
        }

        private Boolean UpdateGOS(KSuiteService.KSuiteKessServices i_wsKESS)
        {
            // Requires an existing update directory and throws InvalidOperationException
            // otherwise.
            if (DeviceManagerSettings.UpdateDirectory == null || Directory.Exists(DeviceManagerSettings.UpdateDirectory) == false)
                throw new System.InvalidOperationException("Il DeviceManager dev'essere inizializzato con una directory per gli aggiornamenti.");

            // On firmware not higher than 5.000 the device logs are read into logRemove before the
            // update and written back after it. Both checks use the same cached DeviceInfo, which
            // nothing refreshes in between, so they always agree.
            MemoryStream logRemove = new MemoryStream();

            //Save Log if version is not higher than 5.000
            if (VersionUtility.IsVersionHigherThan(new string(DeviceInfo.GosVersion), "5.000", false) == false)
                m_commKESS.KESSDownloadLogFiles(ref logRemove);

            m_commKESS.KESSUpdateGOS(DeviceManagerSettings.UpdateDirectory);

            //Restore Log if version is not higher than 5.000
            if (VersionUtility.IsVersionHigherThan(new string(DeviceInfo.GosVersion), "5.000", false) == false)
                m_commKESS.KESSUpdateLogFiles(ref logRemove);

            // Any saved log is then uploaded after a fresh OTP. An OTP failure is the only false
            // result, and logRemove is disposed on both paths.
            if (logRemove.Length > 0)
            {
                if (!GetDeviceOTP(i_wsKESS))
                {
                    logRemove.Dispose();
                    return false;
                }

                i_wsKESS.SendLog(ref logRemove);
            }
            logRemove.Dispose();

            return true;
        }

        private void UpdateProtocols(IntPtr i_messageHandle, String i_updateFolder)
        {
            var filesFMW = false;
            var filesFKW = false;
            var filesDAT = false;
            var updateP = false;
            var updatePl = false;

            DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_UPDATE_GOS", 0, true);

            // The search includes subfolders. The protocol update runs only when at least one
            // .FMW, .FKW or .DAT file exists, while the plugin update always runs.
            filesFMW = Directory.GetFiles(i_updateFolder, "*.FMW", SearchOption.AllDirectories).Length > 0;
            filesFKW = Directory.GetFiles(i_updateFolder, "*.FKW", SearchOption.AllDirectories).Length > 0;
            filesDAT = Directory.GetFiles(i_updateFolder, "*.DAT", SearchOption.AllDirectories).Length > 0;

            if (filesFMW || filesFKW || filesDAT)
            {
                DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_UPDATE_PRT", 0, true);
                updateP = m_commKESS.KESSUpdateProtocol(i_updateFolder, DeviceManagerSettings.StatusMonitor);
            }
            
            updatePl = m_commKESS.KESSUpdatePlugin(i_updateFolder, DeviceManagerSettings.StatusMonitor);

            // A new report is built on the device whenever either update returns true.
            if (updateP || updatePl)
            {
                DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_UPDATE_REPORT", 0, true);
                m_commKESS.CreateReport();
            }
        }

        /// <summary>
        /// Updates the current device ABL
        /// </summary>
        /// <param name="i_ws">Web services.</param>
        public void CheckAndUpdateABL(KSuiteService.ISubscriptionInfoService i_ws)
        {
            // The ABL is fetched into memory and written to the device only when the service
            // returns 0 with a nonempty stream; the stream is disposed in either case.
            MemoryStream ABL = new MemoryStream();

            if (CheckDeviceABL(ref ABL, i_ws))
                UpdateABL(ref ABL);

            ABL.Dispose();
        }

        private Boolean CheckDeviceABL(ref MemoryStream ABL, KSuiteService.ISubscriptionInfoService i_wsKESS)
        {
            int ret = 0;

            // The signature result is not checked here; success is decided by GetABL's code and
            // the stream length.
            GetDeviceSignature(i_wsKESS);
            ret = i_wsKESS.GetABL(ref ABL);
            if (ret == 0 && ABL.Length > 0)
                return true;

            return false;
        }

        private int UpdateABL(ref MemoryStream ABL)
        {
            return m_commKESS.KESSUpdateABL(ref ABL);
        }

        private void DeleteProtocolFile(string i_folder, string i_fileName)
        {
            // Only the top directory is searched, and i_fileName is a file mask such as *.prt
            // rather than a single name.
            string[] Files = Directory.GetFiles(i_folder, i_fileName, SearchOption.TopDirectoryOnly);
            foreach (string filepath in Files)
                File.Delete(filepath);
        }

        private KSuiteService.KSuiteKessServices CreateKESSV2Webservice(string i_packageID)
        {
            // Every service is bound to SerialNumber. A null package ID skips SetPackageID, which
            // is how the shared WebService is built.
            KSuiteService.KSuiteKessServices ws = new KSuiteService.KSuiteKessServices(SerialNumber);
            if (i_packageID != null) ws.SetPackageID(i_packageID);

            return ws;
        }

        /// <summary>
        /// Created on first read of WebService and released by DisposeWebService.
        /// </summary>
        private KSuiteService.KSuiteKessServices m_wsKess = null;

        private int MakeSignature(KSuiteService.ISecurityService i_wsSecurityService)
        {
            // The 128-byte buffer is reused across retry rounds and is the array kept as
            // m_signature.
            byte[] Signature = new byte[128];
            int retValue = 0;
            int i;
            long Seed = -1;

            // True while fewer than ten minutes have passed since the last accepted signature.
            // With the initial DateTime.MinValue the difference is huge, so the first call always
            // signs anew.
            Boolean tooManyMinutes = DateTime.Now.Subtract(m_signatureLastTimeStamp) < TimeSpan.FromMinutes(10);

            // Inside the window the cached bytes are resent: a signature accepted five minutes ago
            // is sent again, while one from eleven minutes ago leads to new seed rounds.
            if (m_signature != null && tooManyMinutes)
            {
                // Send saved signature
                retValue = i_wsSecurityService.SendDeviceSignature(m_signature);
                return retValue;
            }

            if (m_signature != null && m_signatureLastTimeStamp != DateTime.MinValue && tooManyMinutes)
                return retValue;

            // Up to three seed and sign rounds. Each round fetches a new seed from the service,
            // has the device sign it into the 128-byte buffer, and sends the result. A nonzero
            // return from GetDeviceSeed ends the method at once with that code. An exception while
            // signing returns -1.
            for (i = 0; i < 3; i++)
            {
                retValue = i_wsSecurityService.GetDeviceSeed(ref Seed);
                if (retValue != 0)
                    return retValue;
                try
                {
                    // Signing uses its own KESSCommunication instance and leaves m_commKESS
                    // untouched.
                    KESSCommunication.KESSCommunication kess = new KESSCommunication.KESSCommunication();
                    kess.KESSSign(Signature, (uint)Signature.Length, (uint)Seed);
                }
                catch (Exception exc)
                {
                    String x = exc.Message;
                    return -1;
                }
                retValue = i_wsSecurityService.SendDeviceSignature(Signature);

                m_signature = Signature;

                if (retValue == 0)
                    break;
            }

            // A failed run resets the timestamp to DateTime.MinValue, so the next call signs again
            // even though m_signature holds the last attempt. A success starts a new ten-minute
            // window.
            if (retValue != 0)
                m_signatureLastTimeStamp = DateTime.MinValue;
            else
                m_signatureLastTimeStamp = DateTime.Now;

            return retValue;
        }

        /// <summary>
        /// Checks whether the user has already registered.
        /// </summary>
        /// <returns></returns>
        public Boolean CheckUserRegistration()
        {
            // A success is cached in m_isDeviceUserRegistered, so later calls skip the server
            // entirely.
            if (m_isDeviceUserRegistered == true)
                return true;

            using (KSuiteService.KSuiteKessServices wsKESS = CreateKESSV2Webservice("KSUITE"))
            {
                Boolean Internet = wsKESS.IsInternetAvailable();
                // Offline, the result is whatever IsXCorePluggedIn returns, with a no-Internet
                // message only when that is false. This result is not cached, so the next call
                // checks again.
                if (Internet == false)
                {
                    bool xCorePluggedIn = KSuiteGlobals.KSuiteStaticGlobals.XCmd.IsXCorePluggedIn("xCore K");
                    if (xCorePluggedIn == false)
                        DeviceManagerSettings.StatusMonitor.SignalMessage("IDS_NO_INTERNET_CONNECTION", true);

                    return xCorePluggedIn;
                }

                // Online, UserRegistrationController decides; a false result leaves the flag
                // unset.
                if (m_userRegistrationController.CheckUserRegistration(wsKESS,
                                                                     SerialNumber,
                                                                     this,
                                                                     DeviceRegister,
                                                                     DeviceManagerSettings.StatusMonitor) == false)
                    return false;
            }
            m_isDeviceUserRegistered = true;
            return true;
        }

        #region Interfaces

        private KSuiteService.KSuiteKessServices WebService
        {
            get
            {
                // All five interface properties below return this one instance, created on first
                // use. After DisposeWebService the next read creates a fresh one.
                if(m_wsKess == null)
                    m_wsKess = CreateKESSV2Webservice(null);
                return m_wsKess;
            }
        }

        public void DisposeWebService()
        {
            if(m_wsKess != null)
            {
                m_wsKess.Dispose();
                m_wsKess = null;
            }
        }

        public KSuiteService.ISecureDownload SecureDownloadWebService
        {
            get
            {
                return WebService;
            }
        }

        public KSuiteService.ISecurityService SecurityWebService
        {
            get
            {
                return WebService;
            }
        }

        public KSuiteService.IUserRegistrationCheck UserRegistrationWebService
        {
            get
            {
                return WebService;
            }
        }

        public KSuiteService.IEmailCheckWebService EmailCheckWebService
        {
            get
            {
                return WebService;
            }
        }

        public KSuiteService.ISubscriptionInfoService SubscriptionService
        {
            get
            {
                return WebService;
            }
        }

        #endregion Interfaces

        #region ABL

        /// <summary>
        /// Loads the ABL table on the number of devices not registered.
        /// </summary>
        /// <returns></returns>
        public Boolean LoadABL()
        {
            int ret;
            byte FlashRequired = 0;
            UInt16 Contracts = 0;
            bool[] AblOptions = new bool[1024];

            VersionUtility.GetCurrentVersionAlphabetical(Assembly.GetEntryAssembly());

            // Update the device info from the Kess
            UpdateDeviceInfoFromDevice();

            // Dots are removed from the application version before LoadTables, e.g. "2.10" becomes
            // "210".
            string currentsuiteV = VersionUtility.GetCurrentVersion(Assembly.GetEntryAssembly());
            currentsuiteV = currentsuiteV.Replace(".", "");
            ret = KESSV2DeviceClass.LoadTables(DeviceInfo.IsSlave, currentsuiteV);

            // SetFamABL gets the options only when reading them returns 0. Contracts as left by
            // this call feeds SetKessVehicleFlags unless it is read again below.
            ret = m_commKESS.KESSGetOptionsABL(ref Contracts, ref AblOptions);
            if (ret == 0)
                KESSV2DeviceClass.SetFamABL(AblOptions);

            // On firmware higher than 3.079 the options are read again. With bit 0x4000 set in
            // Contracts the counters decide: 0 locks the device and returns false before any
            // vehicle flag is set, while 1 up to one below FlashCounterRequired only warns, e.g. 3
            // of 10 shows the expiry warning with "3".
            if (VersionUtility.IsVersionHigherThan(new string(DeviceInfo.GosVersion), "3.079"))
            {
                ret = m_commKESS.KESSGetOptionsABL(ref Contracts, ref AblOptions);
                if ((Contracts & 0x4000) > 0)//0x4000 Fake vehicle present then check needing FLASH
                {
                    byte FlashCounterRequired = 0;

                    m_commKESS.KESSGetCounterABL(ref FlashCounterRequired, ref FlashRequired);//get Number of FLASH required, 0 = locked device

                    if ((FlashRequired > 0) && (FlashRequired < FlashCounterRequired))
                        DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_EXPIRATION_DATE", true, FlashRequired.ToString());

                    if (FlashRequired == 0)
                    {
                        DeviceManagerSettings.StatusMonitor.SignalErrorMessage("IDS_DEVICE_LOCKED", true);
                        return false;
                    }
                }
            }

            // Vehicle flags come from the last Contracts value read.
            SetKessVehicleFlags(Contracts);

            return true;
        }
        public void SetKessVehicleFlags(UInt16 Contracts)
        {
            // Each flag tests its KessFamilyABL bit in Contracts, so a zero Contracts clears all
            // five; m_ToolPresent and m_ExtrasPresent are not set here.
            m_CarPresent = (Contracts & (int)KESSCommunication.KESSCommunication.KessFamilyABL.CARS) > 0 ? true : false;
            m_BikePresent = (Contracts & (int)KESSCommunication.KESSCommunication.KessFamilyABL.MOTOBIKES) > 0 ? true : false;
            m_TruckPresent = (Contracts & (int)KESSCommunication.KESSCommunication.KessFamilyABL.TRUCK) > 0 ? true : false;
            m_TractorPresent = (Contracts & (int)KESSCommunication.KESSCommunication.KessFamilyABL.AGRICULTURAL) > 0 ? true : false;
            m_BoatPresent = (Contracts & (int)KESSCommunication.KESSCommunication.KessFamilyABL.NAUTICAL) > 0 ? true : false;
        }

        public Boolean m_CarPresent = false;
        public Boolean IsCarPresent { get { return m_CarPresent; } }
        public Boolean m_BikePresent = false;
        public Boolean IsBikePresent { get { return m_BikePresent; } }
        public Boolean m_TruckPresent = false;
        public Boolean IsTruckPresent { get { return m_TruckPresent; } }
        public Boolean m_TractorPresent = false;
        public Boolean IsTractorPresent { get { return m_TractorPresent; } }
        public Boolean m_BoatPresent = false;
        public Boolean IsBoatPresent { get { return m_BoatPresent; } }
        public Boolean m_ToolPresent = false;
        public Boolean m_ExtrasPresent = false;
        /// <summary>
        /// Only the five vehicle families count; the tool and extras flags play no part.
        /// </summary>
        public Boolean AllKessTypesPresent() { return m_CarPresent && m_BikePresent && m_TruckPresent && m_TractorPresent && m_BoatPresent; }

        #endregion // ABL

        /// <summary>
        /// Gets the Certificate for a file.
        /// </summary>
        /// <param name="protocol">Protocol name.</param>
        /// <param name="op">Op File name.</param>
        /// <param name="retry">Number of Retry for the getCertificate.</param>
        /// <param name="i_wbSecurity">Security WebServices.</param>
        /// <returns><c>int</c>0 on success, -1 on failure</returns>
        public Int32 GetKessCert(String protocol, String op, Int32 retry, KSuiteService.ISecurityService i_wbSecurity)
        {
            // A null service falls back to the shared WebService instance.
            if (i_wbSecurity == null)
                i_wbSecurity = SecurityWebService;

            return GetDeviceCert(protocol, op, retry, i_wbSecurity);
        }

        /// <summary>
        /// Gets the Certificate for the file without internet using OfflineSeed and OfflineKey inside FW version 3.98min
        /// </summary>
        /// <param name="protocol">Protocol name.</param>
        /// <param name="retry">Number of Retry for the getCertificate.</param>
        /// <returns>
        ///     <c>int</c>0 on success, -1 on failure
        /// </returns>
        public Int32 GetKessCertOffline(String protocol, Int32 retry)
        {
            Logger.Debug("certOffline new");
            int ret = 0;
            byte[] D1 = null, PCK_1 = null, D2 = null, PCK_2 = null;
            uint SizeD1 = 0, SizeD2 = 0, SizeS1 = 0, SizeS2 = 0;
            string messErr = "";
            // Characters 2 to 5 of protocol are read as a decimal number, e.g. "XX0123ab" gives
            // 123. protocol needs at least six characters with those four being digits, or an
            // exception is thrown.
            string WProt = protocol.Substring(2, 4);
            UInt16 WProtocol = Convert.ToUInt16(WProt);

            // The steps run in a fixed order, each needing the previous output: D1 from the
            // device, PCK_1 from the XCmd exchange, D2 from the device using PCK_1, PCK_2 from a
            // second exchange, then KESSCloseCert.
            m_commKESS.KESSWaitForFirmware(3);

            if (D1 != null)
                D1 = null;

            if (D2 != null)
                D2 = null;

            if (PCK_1 != null)
                PCK_1 = null;

            if (PCK_2 != null)
                PCK_2 = null;

            // Request D1
            ret = m_commKESS.KESSGetCertD1(WProtocol, out D1, ref SizeD1);
            Logger.Debug("dopo KESSGetCertD1: " + ret);
            Thread.Sleep(50);
            // While an exchange step is pending, the wake-up thread gets a zero timeout and
            // SetCertPresent(true); every return after this point clears the flag again.
            m_WUT.SetTimeout(0);
            m_WUT.SetCertPresent(true);
            // Device-side failures return -999. Exchange failures return the exchange's own code,
            // with a caught exception mapped to -999. Each failure waits 2500 ms before returning.
            if (ret != 0 || SizeD1 == 0)
            {
                m_WUT.SetCertPresent(false);
                Thread.Sleep(2500);
                return -999;
            }

            SizeS1 = SizeD1;

            // Get PCK1
            PCK_1 = new byte[SizeS1];

            // PCK_1 is sized to D1's length and SizeS1 starts there. The exchange updates SizeS1,
            // which is then passed with PCK_1 to KESSGetCertD2.
            messErr = String.Empty;
            try
            {
                Thread.Sleep(50);
                Logger.Debug("prima di XCore_SendD1_ReceiveS1");
                ret = KSuiteGlobals.KSuiteStaticGlobals.XCmd.XCore_SendD1_ReceiveS1(D1, (Int32)SizeD1, protocol, PCK_1, ref SizeS1);
                Logger.Debug("dopo XCore_SendD1_ReceiveS1: " + ret);
            }
            catch (Exception e)
            {
                m_WUT.SetCertPresent(false);
                messErr = e.Message;
                Logger.Debug("err s d1: " + messErr);
                ret = -999;
            }

            Thread.Sleep(100);

            if (ret != 0)
            {
                m_WUT.SetCertPresent(false);
                Thread.Sleep(2500);
                return ret;
            }
            m_WUT.SetCertPresent(false);

            Thread.Sleep(50);

            // Request D2
            ret = m_commKESS.KESSGetCertD2(WProtocol, PCK_1, SizeS1, out D2, ref SizeD2);
            Logger.Debug("dopo KESSGetCertD2: " + ret + " size: " + SizeD2);

            Thread.Sleep(50);

            m_WUT.SetTimeout(0);
            m_WUT.SetCertPresent(true);

            // Get (or not) D2
            if (ret != 0 || SizeD2 == 0)
            {
                m_WUT.SetCertPresent(false);
                Thread.Sleep(2500);
                return -999;
            }

            // Get PCK2
            PCK_2 = new byte[16640];

            // PCK_2 has a fixed 16640-byte buffer, and SizeS2, set by the exchange, is the length
            // handed to KESSCloseCert.
            messErr = String.Empty;
            try
            {
                Thread.Sleep(50);
                Logger.Debug("prima di XCore_SendD2_ReceiveS2");
                ret = KSuiteGlobals.KSuiteStaticGlobals.XCmd.XCore_SendD2_ReceiveS2(D2, (Int32)SizeD2, protocol, PCK_2, ref SizeS2);
                Logger.Debug("dopo XCore_SendD2_ReceiveS2: " + ret + " SizeS2: " + SizeS2);
            }
            catch (Exception e)
            {
                messErr = e.Message;
                Logger.Debug("err s d2: " + messErr);
                ret = -999;
            }

            if (ret != 0)
            {
                m_WUT.SetCertPresent(false);
                Thread.Sleep(2500);
                return ret;
            }

            m_WUT.SetCertPresent(false);

            Thread.Sleep(100);

            // Close Certificate
            ret = m_commKESS.KESSCloseCert(WProtocol, PCK_2, SizeS2);
            Logger.Debug("KESSCloseCert: " + ret);

            if (ret != 0)
            {
                Thread.Sleep(2500);
                return -999;
            }

            Thread.Sleep(100);

            return ret;
        }

        private int GetDeviceCert(String protocol, String Op, Int32 retry, KSuiteService.ISecurityService i_wbSecurity)
        {
            // Same device steps as GetKessCertOffline, but PCK_1 and PCK_2 come from
            // KSuiteKV2ProtServices, and every step is logged to the server through SendSetupLog
            // tagged with the retry number.
            Logger.Debug("cert");
            int ret = 0;

            byte[] D1 = null, PCK_1 = null, D2 = null, PCK_2 = null, data2 = null;
            uint SizeD1 = 0, SizeD2 = 0, SizeS2 = 0;
            UInt16 WProtocol;
            string messErr = "";
            KSuiteService.KSuiteKV2ProtServices wsKESS = new KSuiteService.KSuiteKV2ProtServices();
            try
            {
                wsKESS.SetSN(this.SerialNumber);

                string WProt = protocol.Substring(2, 4);
                WProtocol = Convert.ToUInt16(WProt);
                data2 = System.Text.Encoding.ASCII.GetBytes(protocol);

                string versKsuite = VersionUtility.GetCurrentVersionAlphabetical(Assembly.GetEntryAssembly());

                // Without an accepted signature no exchange takes place, and the method returns -1
                // after the finally block disposes the service.
                Boolean status = GetDeviceSignature(i_wbSecurity);
                if (!status)
                {
                    Logger.Error("Errore f disp -" + ret + "-");
                    ret = -1;

                }
                else
                {
                    // The signature just accepted is handed to the protocol service. The device
                    // buffer is purged and the firmware awaited before the transaction opens.
                    wsKESS.SetSignature(i_wbSecurity.GetSignature());
                    m_commKESS.KESSPurge();
                    m_commKESS.KESSWaitForFirmware(3);

                    Logger.Debug("Prima di scrittura log banca dati");
                    // Error lines below repeat the same version and Op suffix as this opening
                    // line.
                    wsKESS.SendSetupLog("T", "Transaction T" + retry + " Open -" + versKsuite + Op + "-");
                    Logger.Debug("Dopo scrittura log banca dati");

                    if (D1 != null)
                        D1 = null;

                    if (D2 != null)
                        D2 = null;

                    if (PCK_1 != null)
                        PCK_1 = null;

                    if (PCK_2 != null)
                        PCK_2 = null;

                    wsKESS.SendSetupLog("D1", "Request D1 T" + retry);

                    // Request D1
                    ret = m_commKESS.KESSGetCertD1(WProtocol, out D1, ref SizeD1);
                    Thread.Sleep(50);
                    m_WUT.SetTimeout(0);
                    m_WUT.SetCertPresent(true);

                    wsKESS.SendSetupLog("D1", "After Request D1 T" + retry + " (" + ret + ")");
                    if (ret != 0 || SizeD1 == 0)
                    {
                        wsKESS.SendSetupLog("D1", "ERROR REQUEST D1 T" + retry + " (" + ret + ") -" + versKsuite + Op + "-");
                        m_WUT.SetCertPresent(false);
                        Thread.Sleep(2500);
                        return -999;
                    }
                    wsKESS.SendSetupLog("D1", "Request D1 T" + retry + " OK (" + ret + ")");

                    // SizeD2 is first set to D1's length and passed with PCK_1 to KESSGetCertD2,
                    // which then overwrites it by reference with D2's length.
                    SizeD2 = SizeD1;

                    wsKESS.SendSetupLog("D1", "Send D1 T" + retry);

                    messErr = "";
                    try
                    {
                        ret = wsKESS.SendPCKD1(D1, ref PCK_1);
                    }
                    catch (Exception x)
                    {
                        m_WUT.SetCertPresent(false);
                        messErr = x.Message;
                        Logger.Debug("err s d1: " + messErr);
                        ret = -999;
                    }
                    Thread.Sleep(100);

                    // Both D1 failures return -999. A failed D2 request also returns -999, while a
                    // failed D2 send returns the service's own code.
                    if (ret != 0)
                    {
                        wsKESS.SendSetupLog("D1", "ERROR SEND D1 T" + retry + " (" + ret + "-" + messErr + ") -" + versKsuite + Op + "-");
                        m_WUT.SetCertPresent(false);
                        Thread.Sleep(2500);
                        return -999;
                    }

                    wsKESS.SendSetupLog("D2", "Request D2 T" + retry);
                    wsKESS.SendSetupLog("TIMER", "T" + retry + " Timeout " + m_WUT.GetTimeout());

                    m_WUT.SetCertPresent(false);

                    Thread.Sleep(50);

                    // Request D2
                    ret = m_commKESS.KESSGetCertD2(WProtocol, PCK_1, SizeD2, out D2, ref SizeD2);
                    Thread.Sleep(50);

                    m_WUT.SetTimeout(0);
                    m_WUT.SetCertPresent(true);

                    wsKESS.SendSetupLog("D2", "After Request D2 T" + retry + " (" + ret + ")");
                    // Get (or not) D2
                    if (ret != 0 || SizeD2 == 0)
                    {
                        wsKESS.SendSetupLog("D2", "ERROR REQUEST D2 T" + retry + " (" + ret + ") -" + versKsuite + Op + "-");
                        m_WUT.SetCertPresent(false);
                        Thread.Sleep(2500);
                        return -999;
                    }
                    wsKESS.SendSetupLog("D2", "Request D2 T" + retry + " OK (" + ret + ")");

                    wsKESS.SendSetupLog("D2", "Send D2 T" + retry);

                    messErr = "";
                    try
                    {
                        ret = wsKESS.SendPCKD2(D2, ref PCK_2, data2);
                    }
                    catch (Exception x)
                    {
                        messErr = x.Message;
                        Logger.Debug("err s d2: " + messErr);
                        ret = -999;
                    }

                    if (ret != 0)
                    {
                        wsKESS.SendSetupLog("D1", "ERROR SEND D2 T" + retry + " (" + ret + "-" + messErr + ") -" + versKsuite + Op + "-");
                        m_WUT.SetCertPresent(false);
                        Thread.Sleep(2500);
                        return ret;
                    }

                    // Unlike the offline path, the length passed to KESSCloseCert here is a fixed
                    // 17280 bytes.
                    SizeS2 = 17280;

                    m_WUT.SetCertPresent(false);
                    Thread.Sleep(100);

                    // Close Certificate
                    ret = m_commKESS.KESSCloseCert(WProtocol, PCK_2, SizeS2);
                    if (ret != 0)
                    {
                        wsKESS.SendSetupLog("T", "ERROR CLOSED TRANSACTION T" + retry + " (" + ret + ") -" + versKsuite + Op + "-");
                        Thread.Sleep(2500);
                        return -999;
                    }

                    // The protocol string is logged after the certificate closes, followed by the
                    // closing transaction line.
                    if (string.IsNullOrEmpty(WProt) == false)
                    {
                        wsKESS.SendSetupLog("PROTOCOL", protocol);
                        Thread.Sleep(100);
                    }

                    wsKESS.SendSetupLog("T", "Transaction T" + retry + " Closed -" + versKsuite + Op + "-");
                }
            }
            finally
            {
                // Runs on every return, the early ones included, so the protocol service is always
                // disposed.
                if (wsKESS != null) wsKESS.Dispose();
            }
            return ret;
        }

        /// <summary>
        /// Executes the SeedAndKey for the Derbi use.
        /// </summary>
        /// <param name="i_wsSecurityService">Security WebServices.</param>
        /// <returns>0 if success, else errorCode.</returns>
        public Int32 SeedAndKey(KSuiteService.ISecurityService i_wsSecurityService)
        {
            byte[] data1 = null, data2 = null;
            int ret = 0;
            UInt32 size = 0;

            // Reads the device's data for the server. A nonzero code is logged as DATAIN and
            // returned without attempting the server exchange.
            ret = m_commKESS.KESSServerExchangeDataIn(out data1, ref size);
            if (ret != 0)
            {
                // Without a service or a signature the log goes out with the zero-filled one.
                using (KSuiteService.KSuiteKV2ProtServices wsKESS=new KSuiteService.KSuiteKV2ProtServices())
                {
                    if (i_wsSecurityService != null && i_wsSecurityService.GetSignature() != null)
                        wsKESS.SetSignature(i_wsSecurityService.GetSignature());
                    wsKESS.SendSetupLog("DATAIN", ret.ToString());
                }
                return ret;
            }

            Thread.Sleep(50);
            // The wake-up thread is flagged while the server exchange runs, and the flag is
            // cleared after it for every result code.
            m_WUT.SetSeedKeyPresent(true);

            // No service or no Internet gives -99 with a warning, and so does a service timeout.
            if (i_wsSecurityService != null && i_wsSecurityService.IsInternetAvailable())
            {
                try
                {
                    ret = i_wsSecurityService.SeedAndKey(data1, ref data2);
                }
                catch (TimeoutException)
                {
                    DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_INTERNET_TIMEOUT_ERROR", true);
                    ret = -99;
                }
                // A nonzero server code is logged as SEEDANDKEY, with the caller's signature when
                // one exists.
                if (ret != 0)
                {
                    using (KSuiteService.KSuiteKV2ProtServices wsKESS = new KSuiteService.KSuiteKV2ProtServices())
                    {
                        if (i_wsSecurityService.GetSignature() != null)
                            wsKESS.SetSignature(i_wsSecurityService.GetSignature());
                        wsKESS.SendSetupLog("SEEDANDKEY", ret.ToString());
                    }
                }
            }
            else
            {
                DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_INTERNET_ERROR", true);
                ret = -99;
            }
            
            m_WUT.SetSeedKeyPresent(false);

            Thread.Sleep(50);
            if (ret == 0)
            {
                // Only on success are 36 bytes of data2 written back. The method returns that
                // write's code, logged as DATAOUT when nonzero.
                ret = m_commKESS.KESSServerExchangeDataOut(data2, 36);

                if(ret != 0)
                {
                    using (KSuiteService.KSuiteKV2ProtServices wsKESS = new KSuiteService.KSuiteKV2ProtServices())
                    {
                        wsKESS.SetSignature(i_wsSecurityService.GetSignature());
                        wsKESS.SendSetupLog("DATAOUT", ret.ToString());
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Executes the SBFK for the Derbi use.
        /// </summary>
        /// <param name="i_wsSecurityService">Security WebServices.</param>
        public void Sbfk(KSuiteService.ISecurityService i_wsSecurityService)
        {
            // Passes the serial number and the fixed "ADB" text to the service's Sfbk call;
            // nothing is returned to the caller.
            i_wsSecurityService.Sfbk(SerialNumber, "ADB");
        }

        #region ISerializable Members

        /// <summary>
        /// Deserialization constructor of a <c>KESSV2Device</c> instance.
        /// </summary>
        /// <param name="i_info"></param>
        /// <param name="i_context"></param>
        protected KESSV2Device(SerializationInfo i_info, StreamingContext i_context)
        {
            if (i_info == null)
                throw new ArgumentNullException("info");

            // Assigning through the LocationID property reconnects the channel to the stored
            // location. DeviceManagerSettings and DeviceRegister are not restored and stay null
            // until set.
            LocationID = i_info.GetUInt32(SERIALIZATION_LOCATIONID_NAME);

            // Device info is optional in the stream. When it is absent, m_deviceInfo stays null,
            // the text properties return empty strings and SerialNumber stays empty.
            var valueOrNull = i_info.GetValue(SERIALIZATION_DEVICEINFO_NAME, typeof(KESSCommunication.KESSCommunication.s_DeviceInfo)) as KESSCommunication.KESSCommunication.s_DeviceInfo?;
            if (valueOrNull.HasValue)
                SetDeviceInfo(valueOrNull.Value);
        }

        /// <summary>
        /// Serializes the object.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            info.AddValue(SERIALIZATION_LOCATIONID_NAME, LocationID);
            // DeviceInfo reads m_deviceInfo.Value, so serializing needs the device info to be set.
            info.AddValue(SERIALIZATION_DEVICEINFO_NAME, DeviceInfo);
        }

        #endregion
    }
}

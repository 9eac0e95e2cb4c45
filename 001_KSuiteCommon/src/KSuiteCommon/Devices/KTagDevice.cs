/*
 * Wraps one ECU tester behind the device interfaces. It keeps the device info read over
 * m_commKTag, runs the firmware, protocol-file and ABL update flows, loads tables and plugin
 * records, and drives the ECU identify, read, write and patch sequences. Steps that need the
 * server go through a signature cached for ten minutes by MakeSignature, a one-time password, the
 * four-try certificate transaction in GetDeviceCert, or the packet relay in SeedAndKey.
 * Web-service objects are either created per operation and disposed, or shared lazily through
 * WebService until DisposeWebService. WUT is dereferenced around certificate, seed-and-key and key
 * on/off steps, so StartWakeUpThread, which OnRegistration calls, must run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using KSuiteCommon.Devices.KTag;
using KTAGCommunication;
using KSuiteService;
using System.Reflection;


namespace KSuiteCommon.Devices
{
    /// <summary>
    /// Classe che definisce un dispositivo(ECU Tester) che implementa tutte le interfacce di base dei dispositivi in KSuite.
    /// </summary>
    [Serializable]
    public class KTagDevice : IDevice, IUserRegistrationNeededObject, ISerializable
    {
        #region CostantDef

        /// <summary>
        /// Number of trailing digits that GetDeviceVersion places after the dot it inserts, so a
        /// server string "10025" becomes "10.025".
        /// </summary>
        private static readonly int DEVICE_VERSION_DIGITS_AFTER_POINT = 3;
        /// <summary>
        /// Marshaled byte size of one plugin record. LoadABL cuts each plugin buffer from the
        /// device into slices of this length, and each slice becomes one entry of m_plugins.
        /// </summary>
        private static readonly int PLUGIN_SIZE = Marshal.SizeOf(typeof(LoaderDefs.s_L_PLUGIN));

        #endregion

        #region Private Fields

        /// <summary>
        /// Last signature packet built by MakeSignature. It is resent without a new seed only while
        /// m_signatureLastTimeStamp is less than ten minutes old.
        /// </summary>
        private byte[] m_signature;
        /// <summary>
        /// Time of the last signature exchange that ended with code 0. MinValue marks it invalid,
        /// and MakeSignature sets MinValue after a failed run, so a failed packet is never reused.
        /// </summary>
        private DateTime m_signatureLastTimeStamp = DateTime.MinValue;
        /// <summary>
        /// Text form of the serial: "L" followed by eight hex digits when set through
        /// SerialNumberInteger.
        /// </summary>
        private string m_serialNumber = "";
        /// <summary>
        /// Main link to the device, used by almost every loader call here. CheckConnection and
        /// MakeSignature create their own short-lived instances instead. As a field initializer it
        /// is also created before the serialization constructor body runs.
        /// </summary>
        private KTAGCommunication.KTAGCommunication m_commKTag = new KTAGCommunication.KTAGCommunication();
        /// <summary>
        /// Stays null until SetDeviceInfo runs. The DeviceInfo property reads Value without a
        /// check, so any code using DeviceInfo needs this set first.
        /// </summary>
        private KTAGCommunication.KTAGCommunication.s_DeviceInfo? m_deviceInfo = null;
        private UserRegistrationController m_userRegistrationController = new UserRegistrationController();
        /// <summary>
        /// Raw plugin records, each PLUGIN_SIZE bytes. LoadABL and the serialization constructor
        /// fill the list, and RegisterPlugins hands every record to the shared loader table.
        /// </summary>
        private List<byte[]> m_plugins = new List<byte[]>();
        /// <summary>
        /// Created only by StartWakeUpThread. Certificate, seed-and-key and key on/off code calls
        /// it without a null check, so those paths throw NullReferenceException if it was never
        /// started.
        /// </summary>
        private LoaderWakeUpThread WUT;
        /// <summary>
        /// Caches a successful CheckUserRegistration. Only success sets it, so a failed check is
        /// repeated in full on the next call.
        /// </summary>
        private bool m_isDeviceUserRegistered = false;

        /// <summary>
        /// Vehicle-category flags that are serialized with the device. SetDeviceVehicleFlags sets
        /// five of them from the contracts word; m_ToolPresent is written only by the serialization
        /// constructor.
        /// </summary>
        private bool m_CarPresent;
        private bool m_BikePresent;
        private bool m_TruckPresent;
        private bool m_TractorPresent;
        private bool m_BoatPresent;
        private bool m_ToolPresent;

        /// <summary>
        /// Abilitation flags. SetDeviceInfo sizes the array at 4096 entries when
        /// IsVersionHigherThan(TOS, "10.000", true) holds, and at 1024 otherwise. It is filled from
        /// the device or from serialized data and is passed to every plugin registration.
        /// </summary>
        bool [] m_abilitations;

        /// <summary>
        /// Backing delegates for the custom add accessors of PluginNotIdentifiedRead and
        /// PluginNotIdentifiedWrite, which refuse a handler that is already subscribed.
        /// </summary>
        private PluginIdentifiedHandler eventPluginNotIdentifiedRead;
        private PluginIdentifiedHandler eventPluginNotIdentifiedWrite;

        #endregion

        #region Public Properties

        /// <summary>
        /// Supplies the StatusMonitor used for every user message and the UpdateDirectory used by
        /// the firmware flows. The public constructor sets it, and most methods dereference it
        /// without a check.
        /// </summary>
        public IDeviceManagerSettings DeviceManagerSettings { get; internal set; }
        public IDeviceRegister DeviceRegister { get; internal set; }

        /// <summary>
        /// Driver location that CheckConnection uses to open a second, independent link to this
        /// same device.
        /// </summary>
        public UInt32 LocationID { get; private set; }

        public string SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }
        /// <summary>
        /// Converts between the "L" plus eight hex digits text and a number. Setting 0x1A2B stores
        /// "L00001A2B"; the getter drops the first character and parses "00001A2B" back to 6699. An
        /// empty serial makes Substring throw.
        /// </summary>
        public UInt32 SerialNumberInteger
        {
            get { return UInt32.Parse(m_serialNumber.Substring(1), System.Globalization.NumberStyles.HexNumber); }
            set { m_serialNumber = String.Format("L{0:X8}", value); }
        }

        /// <summary>
        /// The device-info text properties return an empty string until info is set. Otherwise the
        /// char array is copied into the string as is, with no trimming.
        /// </summary>
        public string ClientCode
        {
            get { return m_deviceInfo == null ? "" : new string(m_deviceInfo.Value.ClientCode);  }
        }
        public string GroupCode
        {
            get { return m_deviceInfo == null ? "" : new string(m_deviceInfo.Value.GroupCode); }
        }
        public bool isSlave
        {
            get { return m_deviceInfo == null ? false : m_deviceInfo.Value.IsSlave; }
        }

        public string TosVersion
        {
            get { return m_deviceInfo == null ? "" : new string(m_deviceInfo.Value.TosVersion); }
        }
        /// <summary>
        /// True when device info exists and IsVersionHigherThan(TOS, "10.000", true) holds. The
        /// same test picks the 4096-entry abilitation size and decides whether CheckForFWUpdates
        /// goes past its support warning.
        /// </summary>
        public bool isSupportedVersion
        {
            get { return (m_deviceInfo == null ? false : VersionUtility.IsVersionHigherThan(new string(DeviceInfo.TosVersion), "10.000", true) == true) ? true : false; }
        }
        /// <summary>
        /// Replaces WUT with a new instance. It must run before any certificate, seed-and-key or
        /// ECU connection step, because those use WUT directly.
        /// </summary>
        public void StartWakeUpThread()
        {
            WUT = new LoaderWakeUpThread();
        }

        /// <summary>
        /// Does nothing when no wake-up object was ever created.
        /// </summary>
        public void StopWakeUpThread()
        {
            if (WUT != null) WUT.RequestStop();
        }

        /// <summary>
        /// Shutdown entry point: it optionally stops the wake-up object first, then always closes
        /// the main link through Disconnect.
        /// </summary>
        public void Terminate(Boolean i_stopThread)
        {
            if (i_stopThread) StopWakeUpThread();
            Disconnect();
        }

        public UserRegistrationController UserRegistrationController
        {
            get { return m_userRegistrationController; }
        }

        /// <summary>
        /// Looked up from DeviceRegister on every read, so DeviceRegister must already be set.
        /// </summary>
        public IDeviceClass DeviceClass
        {
            get { return DeviceRegister.GetDeviceClass<KTagDeviceClass>(); }
        }

        #endregion

        #region Private Properties
        /// <summary>
        /// Unchecked access to m_deviceInfo. Reading it before SetDeviceInfo throws
        /// InvalidOperationException from Nullable.Value.
        /// </summary>
        KTAGCommunication.KTAGCommunication.s_DeviceInfo DeviceInfo
        {
            get { return m_deviceInfo.Value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="i_locationID">location id sul driver</param>
        /// <param name="i_deviceInfo">informazioni sul dispositivo</param>
        /// <param name="i_deviceManagerSettings">impostazioni del device manager</param>
        /// <param name="i_deviceRegister">registro del device manager</param>
        public KTagDevice(UInt32 i_locationID, KTAGCommunication.KTAGCommunication.s_DeviceInfo i_deviceInfo, IDeviceManagerSettings i_deviceManagerSettings, IDeviceRegister i_deviceRegister)
        {
            // SetDeviceInfo runs before the settings and register are stored. It uses only
            // m_commKTag and the abilitation array, and the field initializers have already
            // created m_commKTag.
            LocationID = i_locationID;
            SetDeviceInfo(i_deviceInfo);
            DeviceManagerSettings = i_deviceManagerSettings;
            DeviceRegister = i_deviceRegister;
        }

        #endregion

        #region IDevice Members
        /// <summary>
        /// The register argument is not kept; DeviceRegister comes from the constructor. The only
        /// effect here is starting the wake-up object, which later device exchanges rely on.
        /// </summary>
        public void OnRegistration(IDeviceRegister i_register)
        {
            StartWakeUpThread();
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// si occupa di impostare le informazioni sul dispositivo
        /// </summary>
        /// <param name="i_deviceInfo">informazioni sul dispositivo</param>
        private void SetDeviceInfo(KTAGCommunication.KTAGCommunication.s_DeviceInfo i_deviceInfo)
        {
            // The serial is refreshed on every call, so when a reconnect reads new device info,
            // SerialNumber follows it.
            SerialNumberInteger = i_deviceInfo.LoaderSerialNumber;
            m_deviceInfo = i_deviceInfo;


            // Without a TOS version, the abilitation array is left exactly as it is.
            if (i_deviceInfo.TosVersion != null)
            {
                var SizeAbil = 1024;

                if (VersionUtility.IsVersionHigherThan(new string(i_deviceInfo.TosVersion), "10.000", true) == true) 
                    SizeAbil = 4096;

                // The first call only allocates the array and leaves every entry false. LoadABL or
                // the serialization constructor fills it later.
                if (m_abilitations == null)
                    m_abilitations = new bool[SizeAbil];

                // A size change, for example from 1024 to 4096 once the TOS passes the 10.000
                // test, replaces the array and reads the abilitations from the device at once. An
                // unchanged size keeps the current contents without any device read.
                if (m_abilitations.Length != SizeAbil)
                {
                    m_abilitations = new bool[SizeAbil];
                    m_commKTag.LOADERGetAbilitationsABL(ref m_abilitations);
                }
                    
            }
        }

        /// <summary>
        /// si occupa di aggiornare le informazioni sul dispositivo
        /// </summary>
        private void UpdateDeviceInfoFromDevice()
        {
            // The device is asked for fresh info first. SetDeviceInfo then takes the structure
            // that m_commKTag now exposes, so the two calls must stay in this order.
            m_commKTag.LoaderInfo();
            SetDeviceInfo(m_commKTag.DeviceInfo);
        }

        /// <summary>
        /// Visualizza il seriale e il nome del dispositivo in una stringa
        /// </summary>
        /// <returns>identificativo del dispositivo in stringa</returns>
        public override string ToString()
        {
            return String.Format("KTagDevice [{0}]", SerialNumber);
        }

        /// <summary>
        /// Imposto data e ora sul dispositivo
        /// </summary>
        public void SetTimeDate()
        {
            m_commKTag.LoaderSetDateTime();
        }

        #endregion
        #region Public Synchronous method

        /// <summary>
        /// Cerca degli aggiornamenti per il sistema operativo del dispositivo, del firmware e del software.
        /// </summary>
        public bool CheckForFWUpdates()
        {
            // A zero handle. It is given both to the service and to DownloadTOS.
            IntPtr MessageHandle = new IntPtr();

            // The service is disposed when the using block ends, on every return path inside it.
            using (KSuiteKtagServices wsKTag = CreateKTagWebservice("KTAGGOSKSUITE11"))
            {
                // Internet availability is checked only once here, and the result is reused for
                // the whole flow.
                bool bInternetConnection = wsKTag.IsInternetAvailable();

                wsKTag.SetMessageHandle(MessageHandle);

                // For a TOS that passes the 8.000 test with the flag false, having no internet
                // shows a message and returns true. For an older TOS the flow goes on to the
                // registration check, which itself fails offline unless registration is already
                // cached.
                if (VersionUtility.IsVersionHigherThan(new string(DeviceInfo.TosVersion), "8.000", false) && !bInternetConnection)
                {
                    DeviceManagerSettings.StatusMonitor.SignalMessage("IDS_NO_INTERNET_CONNECTION", true);
                    DeviceManagerSettings.StatusMonitor.Debug("fine");
                    return true;
                }
                wsKTag.SetProductID(SerialNumber);

                // An unregistered device ends the flow with false. This is the only false result
                // this method produces.
                if (!CheckUserRegistration())
                {
                    return false;
                }
                DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_SEARCH_FW_UPDATES", 0, true);

                // A TOS that fails the 10.000 test gets a support warning and no update. True is
                // still returned, meaning the check ran.
                if (!VersionUtility.IsVersionHigherThan(new string(DeviceInfo.TosVersion), "10.000", true))
                {
                    DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_CONTACT_SUPPORT_UNSUPPORTED_VERSION", true);
                    return true;
                }


                // With internet, the steps run in this order: send device identifiers, select the
                // package, get the firmware version (which signs and fetches an OTP), download the
                // TOS when allowed, update the TOS from the update directory, and finally check
                // the ABL.
                if (bInternetConnection)
                {
                    //------- Ksuite11
                    SendLoaderInfoDevice(wsKTag);

                    wsKTag.SetPackageID("KTAGGOSKSUITE11");
                    string devFwVers = GetDeviceVersion(wsKTag);

                    // Null means the signature, OTP or version request failed. That ends the flow
                    // quietly with true.
                    if (devFwVers == null)
                        return true;

                    // Files are downloaded only when the server allows TOS download for this
                    // serial. UpdateTOS runs either way and hands the device whatever the update
                    // directory currently holds.
                    if (CheckDownloadTOSEnabled(wsKTag))
                    {
                        DownloadTOS(MessageHandle, devFwVers, DeviceManagerSettings.UpdateDirectory, wsKTag);
                    }

                    DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_UPDATE", 0, true);
                    UpdateTOS(); 

                    // The same service object is reused for the ABL step through its
                    // ISubscriptionInfoService interface.
                    CheckAndUpdateABL(wsKTag);
                 
             }

            }

            DeviceManagerSettings.StatusMonitor.Debug("fine");

            return true;
        }

        /// <summary>
        /// Installs what earlier downloads left in UpdateDirectory. Protocol files go first; then,
        /// with internet, the TOS and software versions are reported; then device identifiers are
        /// sent. The method always returns true.
        /// </summary>
        public bool InstallFWUpdates()
        {
            IntPtr MessageHandle = new IntPtr();

            using (KSuiteKtagServices wsKTag = CreateKTagWebservice("KTAGGOSKSUITE11"))
            {
                bool bInternetConnection = wsKTag.IsInternetAvailable();

                // UpdateDirectory must name an existing folder here, because UpdateProtocols lists
                // it with Directory.GetFiles.
                UpdateProtocols(MessageHandle, DeviceManagerSettings.UpdateDirectory);

                DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_UPDATE", 0, true);

                if (bInternetConnection)
                {
                    UpdateDatabankTOSVersion(wsKTag);
                }
                SendLoaderInfoDevice(wsKTag);
            }

            return true;
        }

        /// <summary>
        /// A valid OTP is needed first, and that in turn needs a signature. If either step fails,
        /// download is treated as disabled.
        /// </summary>
        private bool CheckDownloadTOSEnabled(KSuiteKtagServices i_wsKTag)
        {
            if (!GetDeviceOTP(i_wsKTag))
            {
                return false;
            }
            return i_wsKTag.IsTOSDownloadEnabled(SerialNumber);
        }

        /// <summary>
        /// Maps MakeSignature's code to a bool. A negative code is logged and gives false; zero and
        /// positive codes count as success.
        /// </summary>
        public bool GetDeviceSignature(ISecurityService i_wsSecurityService)
        {
            int rc = MakeSignature(i_wsSecurityService);
            if (rc < 0)
            {
                DeviceManagerSettings.StatusMonitor.Debug(string.Format("KTagDeviceClass.LoaderMakeSign() returned {0}", rc));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The OTP is requested only after a successful signature exchange. A negative OTP code is
        /// logged and gives false.
        /// </summary>
        public bool GetDeviceOTP(ISecurityService i_wsSecurityService)
        {
            if (!GetDeviceSignature(i_wsSecurityService))
            {
                return false;
            }

            int rc = i_wsSecurityService.GetDeviceOTP();
            if (rc < 0)
            {
                DeviceManagerSettings.StatusMonitor.Debug(string.Format("wsKTag.GetLoaderOTP() returned {0}", rc));
                return false;
            }
            return true;
        }
 
        /// <summary>
        /// Public form of GetDeviceVersion. The cast requires the service to be a
        /// KSuiteKtagServices; any other implementation throws InvalidCastException.
        /// </summary>
        public string GetDeviceFirmwareVersion(ISecurityService i_wsSecurityService)
        {
            return GetDeviceVersion((KSuiteKtagServices)i_wsSecurityService);
        }

        /// <summary>
        /// Returns the server's loader version with a dot before the last three digits, or null
        /// when the OTP or version request fails. For example, rc 0 with "10025" gives "10.025".
        /// The string needs at least three characters for Insert to succeed.
        /// </summary>
        private string GetDeviceVersion(KSuiteKtagServices i_wsKTag)
        {
            if (!GetDeviceOTP(i_wsKTag))
            {
                return null;
            }
            string devFwVers = "";
            int rc = i_wsKTag.GetLoaderVersion(ref devFwVers);
            if (rc < 0)
            {
                DeviceManagerSettings.StatusMonitor.Debug(string.Format("wsKTag.GetLoaderVersion() returned {0}", rc));
                return null;
            }
            devFwVers = devFwVers.Insert(devFwVers.Length - DEVICE_VERSION_DIGITS_AFTER_POINT, ".");
            
            return devFwVers;
        }

        /// <summary>
        /// Connette il dispositivo.
        /// </summary>
        /// <param name="i_withReset">indica se occorre accompagnare l'apertura della periferica con un reset</param>
        /// <returns>true se la connessione riesce (il dispositivo viene resettato), false se la connessione non riesce</returns>
        public bool Connect(bool i_withReset = false)
        {
            // Device info is refreshed only after a successful connect, and after the optional
            // reset, so it reflects the device state that follows the reset.
            int rc = m_commKTag.LoaderConnect();
            if (rc == 0) // LOADER_SUCCESS 
            {
                if (i_withReset)
                {
                    Reset();
                }
                UpdateDeviceInfoFromDevice();
            }
            return rc == 0;
        }

        /// <summary>
        /// Disconnette il dispositivo.
        /// </summary>
        /// <returns>true se la disconnessione riesce (il dispositivo viene resettato), false se la disconnessione non riesce</returns>
        public bool Disconnect()
        {
            int rc = m_commKTag.LoaderDisconnect();
            return (rc == 0); // LOADER_SUCCESS 
        }

        /// <summary>
        /// Controlla se c'è comunicazione con il dispositivo
        /// </summary>
        /// <returns>true se la comunicazione va a buon fine, false se ci sono errori</returns>
        public bool CheckConnection()
        {
            // Uses a separate communication object opened by LocationID instead of m_commKTag. Any
            // exception counts as no connection, and the finally block disconnects this object in
            // every case.
            KTAGCommunication.KTAGCommunication tester = new KTAGCommunication.KTAGCommunication();
            try
            {
                int rc = tester.LoaderConnectID(LocationID);
                return (rc == 0); // LOADER_SUCCESS 
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                tester.LoaderDisconnect();
            }
        }
        /// <summary>
        /// Esegue il reset del firmware del Ktag.
        /// </summary>
        public void Reset()
        {
            m_commKTag.LoaderReset();
        }

        /// <summary>
        /// Sends device identifiers to the server when online. A first CID byte of 255 skips the
        /// CID, and a zero hardware serial number skips the second send. The serial is sent as
        /// eight hex digits, for example 0x00A1B2C3 as "00A1B2C3". The result is the last send's
        /// code, or 0 when nothing was sent.
        /// </summary>
        private int SendLoaderInfoDevice(KSuiteKtagServices i_wsKTag)
        {
            int rc = 0;
            bool bInternetConnection = i_wsKTag.IsInternetAvailable();

            if (bInternetConnection)
            {
                if (DeviceInfo.CID[0] != 255)
                {
                    rc = i_wsKTag.SendLoaderCID(DeviceInfo.CID);
                }
                if (DeviceInfo.FTDISerialNumber != 0)
                {
                    rc = i_wsKTag.SendLoaderFTDI(DeviceInfo.FTDISerialNumber.ToString("X8"));
                }
            }
            return rc;
        }
        /// <summary>
        /// Aggiorna la versione della banca dati sul serevr Web
        /// </summary>
        private void UpdateDatabankTOSVersion(KSuiteKtagServices i_wsKTag)
        {
            // The TOS char array is trimmed of NUL characters at both ends. For example,
            // "10.025\0\0" with software version V produces "TOS: 10.025 SW: V".
            string devFwVers = new string(DeviceInfo.TosVersion);
            string programmingVersion = VersionUtility.GetCurrentVersionAlphabetical(Assembly.GetEntryAssembly());

            string stringaVersioni = String.Format("TOS: {0} SW: {1}", devFwVers.Trim('\0'), programmingVersion);
            DeviceManagerSettings.StatusMonitor.Debug("bef upd");
            i_wsKTag.UpdateLoaderDatabankVer(stringaVersioni);
            DeviceManagerSettings.StatusMonitor.Debug("aft upd");


            return;
        }

        /// <summary>
        /// Eseguo il download del TOS
        /// </summary>
        private void DownloadTOS(IntPtr MessageHandle, string Version, string UpdatePath, KSuiteKtagServices i_wsKTag)
        {
            int size = 0;
            uint CRC = 0;
            int rc = 0;
            byte[] buffer = null;
            FileStream binFileWriter;
            string ext = string.Empty, fileName = string.Empty, new_name = string.Empty, prt = string.Empty;
            s_UPDFILEINFO updfileInfo;

            List<string> downloaded = null;

            bool isCurrentTOSUpToDate = false;

            // Two version tests compare the device TOS with the server version. If the flag-false
            // test passes, the method returns at once. Otherwise the flag-true result decides
            // whether DEVICE.TOS is left out and protocol files are compared against the device's
            // download report.
            isCurrentTOSUpToDate = VersionUtility.IsVersionHigherThan(new string(DeviceInfo.TosVersion), Version, true);

            if (VersionUtility.IsVersionHigherThan(new string(DeviceInfo.TosVersion), Version, false))
            {
                return;
            }

            if (isCurrentTOSUpToDate)
            {
                downloaded = new List<string>();
                // The device report lists protocol files already on the device.
                // LOADERReportLineData parses each line into a name and a CRC.
                m_commKTag.LOADERDownloadReport(ref downloaded);
            }
            // A file is marked for fetching by setting Update on its list entry and adding its
            // size. Each modified copy is written back into FilesList by index.
            for (int i = 0; i < i_wsKTag.FilesList.Count; i++)
            {
                updfileInfo = i_wsKTag.FilesList[i];

                // DEVICE.TOS is fetched only when the TOS is not current. Other files are
                // considered only with a .PRT or .CRP extension; any other file is never
                // downloaded.
                if (!isCurrentTOSUpToDate && Path.GetFileName(updfileInfo.PathFileName).ToUpper() == "DEVICE.TOS")
                {
                    updfileInfo.Update = true;
                    size = size + updfileInfo.Size;
                    i_wsKTag.FilesList[i] = updfileInfo;
                }
                else
                {
                    ext = Path.GetExtension(updfileInfo.PathFileName).ToUpper();
                    if ((ext == ".PRT") || (ext == ".CRP"))
                    {
                        fileName = Path.GetFileName(updfileInfo.PathFileName).ToUpper();
                        // With a current TOS, a protocol file is skipped only when the report has
                        // a line with the same name, ignoring case, and the same CRC32. For
                        // example, a report line for A.PRT with CRC 0x1234 and a server CRC of
                        // 0x1234 is skipped; a missing entry or a different CRC is marked.
                        if (isCurrentTOSUpToDate)
                        {
                            int n;
                            for (n = 0; n < downloaded.Count; n++)
                            {
                                prt = downloaded[n];
                                if ((m_commKTag.LOADERReportLineData(prt, ref new_name, ref CRC) == true) && (fileName.ToUpper() == new_name.ToUpper()))
                                {
                                    break;
                                }
                            }
                            // n equal to Count means the search loop found no report line with a
                            // matching name.
                            if (n == downloaded.Count)
                            {
                                updfileInfo.Update = true;
                                size = size + updfileInfo.Size;
                                i_wsKTag.FilesList[i] = updfileInfo;
                                continue;
                            }
                            else
                            {
                                if (updfileInfo.CRC32 == CRC)
                                {
                                    continue;
                                }
                            }
                        }
                        // When the TOS is not current, every .PRT and .CRP file reaches this point
                        // and is marked without consulting the report.
                        updfileInfo.Update = true;
                        size = size + updfileInfo.Size;
                        i_wsKTag.FilesList[i] = updfileInfo;
                    }
                }
            }
            if (downloaded != null)
            {
                downloaded.Clear();
            }
            // When no file was marked, size stays 0, so nothing is downloaded and no progress is
            // shown.
            if (size > 0)
            {
                foreach (var v_item in i_wsKTag.FilesList)
                {
                    if (v_item.Update)
                    {
                        fileName = Path.GetFileName(v_item.PathFileName);
                        DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_DOWNLOADING", 0, true, fileName);
                        buffer = new byte[v_item.Size];
                        // Each file gets its own OTP request before its secure download. Only a
                        // file whose download returns 0 is written to disk.
                        GetDeviceOTP(i_wsKTag);
                        rc = i_wsKTag.SecureDownloadFile(v_item.Type, v_item.PathFileName, v_item.Size, ref buffer, v_item.Id);
                        if (rc == 0) // LOADER_SUCCESS 
                        {
                            // Files are written flat into UpdatePath under their file name. The
                            // directory is created when missing, and FileMode.Create overwrites
                            // any older copy.
                            var file = Path.Combine(UpdatePath, fileName);
                            var directory = Path.GetDirectoryName(file);

                            if (!Directory.Exists(directory))
                            {
                                Directory.CreateDirectory(directory);
                            }
                            using (binFileWriter = new FileStream(file, FileMode.Create, FileAccess.ReadWrite))
                            {
                                binFileWriter.Write(buffer, 0, buffer.Length);
                            }
                        }
                    }
                }
                // Clears the progress text after the batch finishes.
                DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("", 0, true);
            }
        }

        /// <summary>
        /// Eseguo l'aggiornamento del firmware sul dispositivo
        /// </summary>
        private void UpdateTOS()
        {
            // Throws when the update directory is unset or does not exist, before any device call
            // is made.
            if (DeviceManagerSettings.UpdateDirectory == null || !Directory.Exists(DeviceManagerSettings.UpdateDirectory))
            {
                throw new InvalidOperationException("Il DeviceManager dev'essere inizializzato con una directory per gli aggiornamenti.");
            }
         
            m_commKTag.LOADERUpdateTOS(DeviceManagerSettings.UpdateDirectory);
        }

        /// <summary>
        /// Hands the update folder to the device only when it holds .prt or .crp files in any
        /// subfolder. Exceptions from the device update are caught here and not passed on, so
        /// callers see no failure.
        /// </summary>
        private void UpdateProtocols(IntPtr i_messageHandle, string i_updateFolder)
        {
            DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_UPDATE_GOS", 0, true);

            bool bPrgFilesPresent = (Directory.GetFiles(i_updateFolder, "*.prt", SearchOption.AllDirectories).Length > 0);
            bool bCrpFilesPresent = (Directory.GetFiles(i_updateFolder, "*.crp", SearchOption.AllDirectories).Length > 0);

            if (bPrgFilesPresent || bCrpFilesPresent)
            {
                DeviceManagerSettings.StatusMonitor.SignalProgressUpdate("IDS_UPDATE_PRT", 0, true);
                try
                {
                    m_commKTag.LOADERUpdateProtocol(i_updateFolder, DeviceManagerSettings.StatusMonitor);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Esegue il download del file ABL dal server e, in caso il file sia presente e diverso, lo carica sul dispositivo.
        /// </summary>
        public void CheckAndUpdateABL(ISubscriptionInfoService i_ws)
        {
            // The server fills the stream. The device update and the one-second pause happen only
            // after a successful, non-empty download, and the stream is disposed in both cases.
            MemoryStream ABL = new MemoryStream();
            if (CheckDeviceABL(ref ABL, i_ws))
            {
                m_commKTag.LOADERUpdateABL(ref ABL);
                Thread.Sleep(1000);
            }
            ABL.Dispose();
        }

        /// <summary>
        /// The signature exchange runs first, but its own result is not used. Only GetABL's code
        /// and the stream length decide the result.
        /// </summary>
        private bool CheckDeviceABL(ref MemoryStream ABL, ISubscriptionInfoService i_wsKTag)
        {
            int rc = 0;
            GetDeviceSignature(i_wsKTag);
            rc = i_wsKTag.GetABL(ref ABL);
            if ((rc == 0) && // LOADER_SUCCESS 
                (ABL.Length > 0))
                return true;
            else
                return false;

        }
        /// <summary>
        /// Crea una nuova istanza di KSuiteKtagServices
        /// </summary>
        /// <param name="i_packageID">l'ID del package di default</param>
        private KSuiteKtagServices CreateKTagWebservice(string i_packageID)
        {
            // Each call makes a new service bound to this serial. The caller owns and disposes it,
            // except for the shared instance held by WebService.
            var webService = new KSuiteKtagServices(SerialNumber);
            webService.SetPackageID(i_packageID);
            return webService;
        }

        private int MakeSignature(ISecurityService i_wsSecurityService)
        {
            Logger.Debug("in makesign");
            int rc = 0;
            int cnt;
            long devSeed = -1;
            byte[] TX_PCK = new byte[128];

            // if a signature with the same content was calculated within the last 10' -> reuse
            bool bSignatureTimeStampValid = (DateTime.Now.Subtract(m_signatureLastTimeStamp) < TimeSpan.FromMinutes(10));
            // Reuse path: a cached packet younger than ten minutes is resent without a new seed.
            // Its send result is returned without updating the timestamp.
            if (m_signature != null && bSignatureTimeStampValid)
            {
                rc = i_wsSecurityService.SendDeviceSignature(m_signature);
                return rc;
            }
            Logger.Debug("prima di if");
            

            if (m_signature == null || m_signatureLastTimeStamp == DateTime.MinValue || !bSignatureTimeStampValid)
            {
                // Makes up to three rounds of seed, local signing and send. A seed failure returns
                // its code at once, a signing exception returns -1, and a failed send starts
                // another round with a new seed.
                for (cnt = 0; cnt < 3; cnt++)
                {
                    rc = i_wsSecurityService.GetDeviceSeed(ref devSeed);
                    Logger.Debug("seed: " + devSeed);
                    if (rc != 0) // LOADER_SUCCESS 
                    {
                        return rc;
                    }
                    try
                    {
                        Logger.Debug("gen firma");
                        // Signing uses a new communication object instead of m_commKTag and fills
                        // the 128-byte TX_PCK. The seed is cast to uint, which keeps only its low
                        // 32 bits; for example, 0x100000005 becomes 5.
                        KTAGCommunication.KTAGCommunication logOEM = new KTAGCommunication.KTAGCommunication();
                        logOEM.LOADERGetSign(TX_PCK, (uint)TX_PCK.Length, (uint)devSeed);
                        Logger.Debug("dopo firma");
                    }
                    catch (Exception ex)
                    {
                        String str = ex.Message;
                        return -1;
                    }
                    Logger.Debug("send sign");
                    rc = i_wsSecurityService.SendDeviceSignature(TX_PCK);
                    // The same array is stored as m_signature after every send, whether or not it
                    // succeeded. The timestamp rule below decides whether it may be reused.
                    m_signature = TX_PCK;
                    Logger.Debug("dopo send sign");
                    if (rc == 0) // LOADER_SUCCESS 
                        break;
                }
            }
            Logger.Debug("end sign");
            // Only a final code of 0 arms the ten-minute cache. After three failed sends the
            // timestamp is reset, so the next call builds a fresh signature.
            if (rc != 0)
                m_signatureLastTimeStamp = DateTime.MinValue;
            else
                m_signatureLastTimeStamp = DateTime.Now;
            return rc;
        }
        



        /// <summary>
        /// Verifica se il device è registrato all'utente.Se non lo è -> Apre la window per registrarlo
        /// </summary>
        public bool CheckUserRegistration()
        {
            if (m_isDeviceUserRegistered)
            {
                return true;
            }
            // Uses its own service with package "KSUITE", which is disposed before the flag is
            // set.
            using (KSuiteKtagServices wsKTag = CreateKTagWebservice("KSUITE"))
            {
                bool bInternetConnection = wsKTag.IsInternetAvailable();
                if (!bInternetConnection)
                {
                    DeviceManagerSettings.StatusMonitor.SignalMessage("IDS_NO_INTERNET_CONNECTION", true);
                    return false;
                }

                // The controller receives the service, this device, the register and the status
                // monitor, and makes the registration decision. Any false result keeps the flag
                // clear.
                if (!m_userRegistrationController.CheckUserRegistration(wsKTag, SerialNumber, this, DeviceRegister, DeviceManagerSettings.StatusMonitor))
                {
                    return false;
                }

            }
            m_isDeviceUserRegistered = true;
            return true;
        }
        #endregion

        #region Web Services Public

        /// <summary>
        /// Shared service behind the five interface properties below. It is created on first access
        /// with a null package ID.
        /// </summary>
        private KSuiteKtagServices m_wsKtag;

        private KSuiteKtagServices WebService
        {
            get
            {
                if (m_wsKtag == null)
                {
                    m_wsKtag = CreateKTagWebservice(null);
                }
                return m_wsKtag;
            }
        }

        /// <summary>
        /// Disposes the shared service and clears the field, so the next property read creates a
        /// new instance.
        /// </summary>
        public void DisposeWebService()
        {
            if (m_wsKtag != null)
            {
                m_wsKtag.Dispose();
                m_wsKtag = null;
            }
        }


        /// <summary>
        /// All five properties return the same object, typed by the interface each caller needs.
        /// </summary>
        public ISecureDownload SecureDownloadWebService
        {
            get { return WebService; }
        }

        public ISecurityService SecurityWebService
        {
            get { return WebService; }
        }

        public IUserRegistrationCheck UserRegistrationWebService
        {
            get { return WebService; }
        }
        public IEmailCheckWebService EmailCheckWebService
        {
            get { return WebService; }
        }
        public ISubscriptionInfoService SubscriptionService
        {
            get { return WebService; }
        }
        #endregion

        #region ISerialization Members

        /// <summary>
        /// Costruttore per il de-serializzatore
        /// </summary>
        protected KTagDevice(SerializationInfo i_info, StreamingContext i_context)
        {
            //Controllo il construttore
            if (i_info == null) throw new ArgumentNullException("info");

            //De serializzo i campi
            LocationID = i_info.GetUInt32(SERIALIZATION_LOCATIONID_NAME);
            // The as-cast turns the boxed struct into a nullable value. SetDeviceInfo runs only
            // when a value is present, and it also sizes m_abilitations from the restored TOS
            // version.
            KTAGCommunication.KTAGCommunication.s_DeviceInfo? desDeviceInfo =
                i_info.GetValue(SERIALIZATION_DEVICEINFO_NAME, typeof(KTAGCommunication.KTAGCommunication.s_DeviceInfo))
                    as KTAGCommunication.KTAGCommunication.s_DeviceInfo?;

            if (desDeviceInfo != null)
            {
                SetDeviceInfo(desDeviceInfo.Value);
            }

            // The number of abilitation entries read here follows the array size that
            // SetDeviceInfo picked from the restored TOS. That matches the count GetObjectData
            // wrote for the same info; GetBoolean throws if an index is missing.
            if (m_abilitations != null)
            {
                for (int nAbilIndex = 0; nAbilIndex < m_abilitations.Length; ++nAbilIndex)
                {
                    bool bAbil = i_info.GetBoolean(String.Format(SERIALIZATION_ABILITATION_NAME, nAbilIndex));
                    m_abilitations[nAbilIndex] = bAbil;
                }
            }
            
            
            // All six flags must be present in the data. GetBoolean throws SerializationException
            // for a missing key.
            m_CarPresent = i_info.GetBoolean(SERIALIZATION_CARPRESENT_NAME);
            m_BikePresent = i_info.GetBoolean(SERIALIZATION_BIKEPRESENT_NAME);
            m_TruckPresent = i_info.GetBoolean(SERIALIZATION_TRUCKPRESENT_NAME);
            m_TractorPresent = i_info.GetBoolean(SERIALIZATION_TRACTORPRESENT_NAME);
            m_BoatPresent = i_info.GetBoolean(SERIALIZATION_BOATPRESENT_NAME);
            m_ToolPresent = i_info.GetBoolean(SERIALIZATION_TOOLPRESENT_NAME);
            
            // Plugins are restored as raw records. They are registered with the loader table only
            // after the abilitations are back, because RegisterPlugins passes those along.
            int nCount = i_info.GetInt32(SERIALIZATION_PLUGINSCOUNT_NAME);
            for (int i = 0; i < nCount; ++i)
            {
                byte[] desPlugin = i_info.GetValue(String.Format(SERIALIZATION_PLUGIN_NAME, i), typeof(byte[])) as byte[];
                m_plugins.Add(desPlugin);
            }
            // The bool result of registration is not used here, so a failed plugin registration
            // does not stop deserialization.
            RegisterPlugins();
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Controllo l'oggetto
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            //Serializzo i campi
            info.AddValue(SERIALIZATION_LOCATIONID_NAME, LocationID, typeof(UInt32));
            // DeviceInfo is read without a check, so serializing needs device info set.
            // Abilitation entries are named by index, for example "Abilitation[0]" through
            // "Abilitation[4095]" for a 4096-entry array.
            info.AddValue(SERIALIZATION_DEVICEINFO_NAME, DeviceInfo, typeof(KTAGCommunication.KTAGCommunication.s_DeviceInfo));
            if (m_abilitations != null)
            {
                for (int nAbilIndex = 0; nAbilIndex < m_abilitations.Length; ++nAbilIndex)
                {
                    info.AddValue(String.Format(SERIALIZATION_ABILITATION_NAME, nAbilIndex), m_abilitations[nAbilIndex], typeof(bool));
                }
            }
            info.AddValue(SERIALIZATION_CARPRESENT_NAME, m_CarPresent, typeof(bool));
            info.AddValue(SERIALIZATION_BIKEPRESENT_NAME, m_BikePresent, typeof(bool));
            info.AddValue(SERIALIZATION_TRUCKPRESENT_NAME, m_TruckPresent, typeof(bool));
            info.AddValue(SERIALIZATION_TRACTORPRESENT_NAME, m_TractorPresent, typeof(bool));
            info.AddValue(SERIALIZATION_BOATPRESENT_NAME, m_BoatPresent, typeof(bool));
            info.AddValue(SERIALIZATION_TOOLPRESENT_NAME, m_ToolPresent, typeof(bool));

            // The count is written before the records, so the constructor knows how many
            // "Plugin[i]" entries to read.
            info.AddValue(SERIALIZATION_PLUGINSCOUNT_NAME, m_plugins.Count);
            for (int i = 0; i < m_plugins.Count; ++i)
            {
                info.AddValue(String.Format(SERIALIZATION_PLUGIN_NAME, i), m_plugins[i], typeof(byte[]));
            }
        }

        /// <summary>
        /// These key names are shared by GetObjectData and the serialization constructor. Data
        /// saved under one name can only be read back with the same name.
        /// </summary>
        private static readonly String SERIALIZATION_LOCATIONID_NAME = "LocationID";
        private static readonly String SERIALIZATION_DEVICEINFO_NAME = "DeviceInfo";
        private static readonly String SERIALIZATION_ABILITATION_NAME = "Abilitation[{0}]";
        private static readonly String SERIALIZATION_PLUGINSCOUNT_NAME = "PluginsCount";
        private static readonly String SERIALIZATION_PLUGIN_NAME = "Plugin[{0}]";


        private static readonly String SERIALIZATION_CARPRESENT_NAME = "CarPresent";
        private static readonly String SERIALIZATION_BIKEPRESENT_NAME = "BikePresent";
        private static readonly String SERIALIZATION_TRUCKPRESENT_NAME = "TruckPresent";
        private static readonly String SERIALIZATION_TRACTORPRESENT_NAME = "TractorPresent";
        private static readonly String SERIALIZATION_BOATPRESENT_NAME = "BoatPresent";
        private static readonly String SERIALIZATION_TOOLPRESENT_NAME = "ToolPresent";

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Loads tables, abilitations, contracts, the micro library, a setup certificate and the
        /// plugin list from the device, then checks counters and sets vehicle flags. The early
        /// returns are true, apart from firmware, plugin-registration and counter failures.
        /// </summary>
        public bool LoadABL()
        {
            
            KSuiteKtagServices ws = CreateKTagWebservice("KSUITEDB");
            // Internet is checked once up front. Without it, the method stops after the
            // micro-library step with a message.
            bool bInternetConnection = ws.IsInternetAvailable();


            try
            {
                // Any non-zero export code returns true at once, before tables or plugins are
                // touched. An exception instead purges the device, shows a firmware error and
                // returns false.
                if (m_commKTag.LoaderExportABL() != 0) 
                // LOADER_SUCCESS 
                { return true; }
            }
            catch (Exception ex)
            {
                string str = ex.Message;
                m_commKTag.LOADERPurge();
                DeviceManagerSettings.StatusMonitor.SignalMessage("IDS_FW_ERROR", true);
                return false;
            }
            // The program version with its dots removed is passed to the table load; for example,
            // "1.2.3" becomes "123".
            string programmingVersion = VersionUtility.GetCurrentVersion(Assembly.GetEntryAssembly());
            programmingVersion = programmingVersion.Replace(".", "");

            ushort Contracts = 0;


            int rc = KTagDeviceClass.LoaderTable.LOADERLoadTables(programmingVersion); // TableLoad
            Logger.Debug("TBL");

            // ricarico le abilitazioni che sono cambiate con la tbl
            rc = m_commKTag.LOADERGetAbilitationsABL(ref m_abilitations);
            // This contracts word later drives CheckCounters through bit 0x8000 and
            // SetDeviceVehicleFlags. The return codes of these three loads are overwritten without
            // being checked.
            rc = m_commKTag.LOADERGetContractsABL(ref Contracts);

            Logger.Debug("CTR");

            // The micro library loads only for a TOS passing the 8.007 test with the flag false.
            // If it fails, an error is shown but true is returned, skipping everything that
            // follows.
            if (VersionUtility.IsVersionHigherThan(new string(DeviceInfo.TosVersion), "8.007", false))
            {
                Logger.Info(" => KTagDevice.LoadMicroLib()");
                rc = m_commKTag.LOADERLoadMicroLib();
                Logger.Info("KTagDevice.LoadMicroLib() => ");
                if (rc != 0)
                {
                   DeviceManagerSettings.StatusMonitor.SignalMessage("IDS_LIB_ERROR", true);
                   return true;
                }
            }



            Logger.Debug("micro");


            // Offline, nothing after this point runs: no certificate, plugin list, counter check
            // or vehicle flags, and the result is still true.
            if (!bInternetConnection)
            {
                DeviceManagerSettings.StatusMonitor.SignalMessage("IDS_NO_INTERNET_CONNECTION", true);
                return true;
            }
            Logger.Info(" => KTagDevice.GetDeviceCert()");
            // Runs the certificate transaction with mode 0, operation "S" and plugin 0. Its return
            // code is not used.
            GetDeviceCert(0, "S", 0, ws);
            Logger.Info("KTagDevice.GetDeviceCert() => ");
            Logger.Debug("GetLoaderCert");

            Thread.Sleep(500);


            m_commKTag.LOADERPurge();
            Logger.Debug("purge");

            // The list is rebuilt from the device each time, so records restored by
            // deserialization are replaced.
            m_plugins.Clear();
            byte[] buffPlgInfo;
            uint ulInfoSize;
            // Enumeration runs only when LOADERGetFirstPlugin returns false. Each successful
            // LOADERGetNextPlugin call yields a buffer of ulInfoSize bytes holding whole records.
            if (!m_commKTag.LOADERGetFirstPlugin())
            {
                buffPlgInfo = null;
                ulInfoSize = 0;

                while (m_commKTag.LOADERGetNextPlugin(out buffPlgInfo, ref ulInfoSize) == 0) // LOADER_SUCCESS 
                {
                    Thread.Sleep(10);
                    // For example, ulInfoSize of 3 × PLUGIN_SIZE gives three records at offsets 0,
                    // PLUGIN_SIZE and 2 × PLUGIN_SIZE. A trailing partial record makes Array.Copy
                    // throw, which ends slicing of that buffer.
                    for (int i = 0; i < ulInfoSize; i += PLUGIN_SIZE)
                    {
                        try
                        {
                            byte[] singlePlgInfo = new byte[PLUGIN_SIZE];
                            Array.Copy(buffPlgInfo, i, singlePlgInfo, 0, PLUGIN_SIZE);
                            m_plugins.Add(singlePlgInfo);
                        }
                        catch (Exception ex)
                        {
                            string s = ex.Message;
                            break;
                        }
                    }
                }
            }

            if (!RegisterPlugins())
            {
                return false;
            }
            Logger.Debug("aft plugin");

            // Device info is read again after the tables load. CheckCounters can then block the
            // device by returning false.
            UpdateDeviceInfoFromDevice();

            if (!CheckCounters(Contracts))
            {
                return false;
            }
            Logger.Debug("aft CounterEnabled");

            // Protocol enabling and the vehicle flags come last, and only after the counter check
            // has passed.
            KTagDeviceClass.LoaderTable.LOADEREnableProtocols();
            Logger.Debug("aft LoaderEnableProtocols");
            SetDeviceVehicleFlags(Contracts);
            Logger.Debug("aft LoaderVehicleFlags");
            Logger.Debug("fine");
            return true;

        }

        /// <summary>
        /// Adds each record to the shared loader table together with the current abilitations. The
        /// first exception returns false and leaves later records unregistered; an empty list
        /// returns true.
        /// </summary>
        private bool RegisterPlugins()
        {
            foreach (byte[] v in m_plugins)
            {
                try
                {
                    KTagDeviceClass.LoaderTable.LOADERAddPlugIn(v,m_abilitations);
                }
                catch (Exception ex)
                {
                    string str = ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Counters matter only when bit 0x8000 is set in the contracts word. For example, max 10
        /// with total 3 gives an expiration warning showing "3" and returns true. A total of 0
        /// locks with an error and returns false; a total at or above max returns true with no
        /// message.
        /// </summary>
        private bool CheckCounters(UInt16 i_contracts)
        {
            if ((i_contracts & 0x8000) > 0)
            {
                byte ucMaxCount = 0;
                byte ucTotalCount = 0;
                m_commKTag.LOADERGetCounterABL(ref ucMaxCount, ref ucTotalCount);
                if ((ucTotalCount > 0) && (ucTotalCount < ucMaxCount))
                {
                    DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_EXPIRATION_DATE", true, ucTotalCount.ToString());
                    return true;
                }
                else if (ucTotalCount == 0)
                {
                    DeviceManagerSettings.StatusMonitor.SignalErrorMessage("IDS_DEVICE_LOCKED", true);
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Falls back to the shared WebService when no service is given.
        /// </summary>
        public int GetLoaderCert(ushort Mode, string Op, int Plugin, ISecurityService i_wbSecurity)
        {
            if (i_wbSecurity == null)
            {
                i_wbSecurity = SecurityWebService;
            }
            return GetDeviceCert(Mode, Op, Plugin, i_wbSecurity);
        }

        private int GetDeviceCert(ushort Mode, string Op, int Plugin, ISecurityService i_wsSecurity)
        {
            Logger.Debug("cert");
            byte[] BufferOutSrv = null;
            byte[] BufferOutDev = null;
            byte[] SignIn = null;
            byte[] SignOut = null;
            uint OutSrvBufferSize = 0, OutDevBufferSize = 0;

            int rc = 0;
            int index = 0;

            KSuiteProtServices wsProt;
            // A protocol service bound to this serial carries the log lines and the D1 and D2
            // packets. The using block disposes it on every exit.
            using (wsProt = new KSuiteProtServices())
            {
                wsProt.SetSN(SerialNumber);

                string programmingVersion = VersionUtility.GetCurrentVersionAlphabetical(Assembly.GetEntryAssembly());
                
                // Only a negative signature code aborts, and it does so with -1. Otherwise the
                // service's current signature is handed to the protocol service.
                rc = MakeSignature(i_wsSecurity);
                if (rc < 0)
                {
                    Logger.Error("Errore f disp -" + rc + "-");
                    rc = -1;
                    return rc;
                }

                wsProt.SetSignature(i_wsSecurity.GetSignature());


                // Runs up to four transactions. Each one purges and waits for firmware, asks the
                // device for D1, sends D1 to the server for BufferOutDev, passes that to the
                // device (256 bytes) for D2, sends D2 for SignOut, and closes with SignOut (896
                // bytes). Any failing step logs, waits 2.5 s and starts the next transaction.
                for (int TransIter = 0; TransIter < 4; TransIter++)
                {
                    m_commKTag.LOADERPurge();
                    m_commKTag.LOADERWaitForFirmware(3);
                    Logger.Debug("Prima di scrittura log banca dati");
                    wsProt.SendSetupLog("T", "Transaction T" + TransIter + " Open -" + programmingVersion + Op + "-");
                    Logger.Debug("Dopo scrittura log banca dati");
                    // All buffers are cleared so that each transaction starts with null packets.
                    if (BufferOutSrv != null)
                    {
                        BufferOutSrv = null;
                    }
                    if (BufferOutDev != null)
                    {
                        BufferOutDev = null;
                    }
                    if (SignIn != null)
                    {
                        SignIn = null;
                    }
                    if (SignOut != null)
                    {
                        SignOut = null;
                    }
                    wsProt.SendSetupLog("D1", "Request D1 T" + TransIter);
                    rc = m_commKTag.LOADERGetCertD1(Mode, out BufferOutSrv, ref OutSrvBufferSize, TransIter, index);
                    Thread.Sleep(50);
                    // Each device answer resets WUT's timeout. Its certificate flag is true while
                    // a server exchange runs and false during device requests and on every error
                    // path.
                    WUT.SetTimeout(0);
                    WUT.SetCertPresent(true);
                    wsProt.SendSetupLog("D1", "After Request D1 T" + TransIter + " (" + rc + ")");
                    if ((rc != 0) || // LOADER_SUCCESS 
                        (BufferOutSrv == null))
                    {
                        wsProt.SendSetupLog("D1", "ERROR REQUEST D1 T" + TransIter + " (" + rc + ") -" + programmingVersion + Op + "-");
                        WUT.SetCertPresent(false);
                        Thread.Sleep(2500);
                        continue;
                    }
                    wsProt.SendSetupLog("D1", "Request D1 T" + TransIter + " OK (" + rc + ")");
                    wsProt.SendSetupLog("D1", "Send D1 T" + TransIter);

                    string Msg = "";
                    try
                    {
                        rc = wsProt.SendPCKD1(BufferOutSrv, Mode, ref BufferOutDev);
                    }
                    catch (Exception ex)
                    {
                        Msg = ex.Message;
                        Logger.Debug("err s d1: " + Msg);
                        // Exceptions from the server send become -999, so they follow the same
                        // retry path as error codes.
                        rc = -999;
                    }
                    Thread.Sleep(100);
                    if (rc != 0) // LOADER_SUCCESS 
                    {
                        wsProt.SendSetupLog("D1", "ERROR SEND D1 T" + TransIter + " (" + rc + "-" + Msg + ") -" + programmingVersion + Op + "-");
                        WUT.SetCertPresent(false);
                        Thread.Sleep(2500);
                        continue;
                    }

                    wsProt.SendSetupLog("D2", "Request D2 T" + TransIter);
                    wsProt.SendSetupLog("TIMER", "T" + TransIter + " Timeout " + WUT.GetTimeout());
                    WUT.SetCertPresent(false);
                    Thread.Sleep(50);
                    rc = m_commKTag.LOADERGetCertD2(Mode, BufferOutDev, 256, out BufferOutSrv, ref OutDevBufferSize, TransIter, index);
                    Thread.Sleep(50);
                    WUT.SetTimeout(0);
                    WUT.SetCertPresent(true);
                    wsProt.SendSetupLog("D2", "After Request D2 T" + TransIter + " (" + rc + ")");
                    if ((rc != 0) || // LOADER_SUCCESS 
                        (BufferOutSrv == null))
                    {
                        wsProt.SendSetupLog("D2", "ERROR REQUEST D2 T" + TransIter + " (" + rc + ") -" + programmingVersion + Op + "-");
                        WUT.SetCertPresent(false);
                        Thread.Sleep(2500);
                        continue;
                    }
                    wsProt.SendSetupLog("D2", "Request D2 T" + TransIter + " OK (" + rc + ")");
                    wsProt.SendSetupLog("D2", "Send D2 T" + TransIter);
                    Msg = "";
                    try
                    {
                        rc = wsProt.SendPCKD2(BufferOutSrv, ref SignOut);
                    }
                    catch (Exception ex)
                    {
                        Msg = ex.Message;
                        Logger.Debug("err s d2: " + Msg);
                        rc = -999;
                    }
                    if (rc != 0) // LOADER_SUCCESS 
                    {
                        wsProt.SendSetupLog("D1", "ERROR SEND D2 T" + TransIter + " (" + rc + "-" + Msg + ") -" + programmingVersion + Op + "-");
                        WUT.SetCertPresent(false);
                        Thread.Sleep(2500);
                        continue;
                    }
                    WUT.SetCertPresent(false);
                    Thread.Sleep(100);
                    // Closing is the last device call. If it fails, the whole transaction is
                    // retried.
                    rc = m_commKTag.LOADERCloseCert(Mode, SignOut, 896, TransIter, index);
                    if (rc != 0) // LOADER_SUCCESS 
                    {
                        wsProt.SendSetupLog("T", "ERROR CLOSED TRANSACTION T" + TransIter + " (" + rc + ") -" + programmingVersion + Op + "-");
                        Thread.Sleep(2500);
                        continue;
                    }
                    //--------------- PLUGIN ACTION ---------------
                    if (Plugin != 0)
                    {
                        // A non-zero plugin number is only logged here.
                        wsProt.SendSetupLog("PLUGIN", "Plugin (" + Plugin + ") -" + programmingVersion + Op + "-");
                        Thread.Sleep(100);
                    }
                    //--------------- CLOSED SIGN ---------------
                    wsProt.SendSetupLog("T", "Transaction T" + TransIter + " Closed -" + programmingVersion + Op + "-");
                    // Success leaves the loop with rc 0. After four failed transactions, the last
                    // failing code is returned.
                    break;
                }
            }
        


            return rc;
        }

        /// <summary>
        /// Polls a device family function until it reports completion. It relays seed-and-key
        /// requests to the server and posts status and timeout changes to the window handle. It
        /// returns 0 only when the final status is 86; a first status other than 85, or any other
        /// final status, gives 2; device error codes are returned unchanged.
        /// </summary>
        public int GetLoaderPassword(IntPtr MessageHandle, int type, ISecurityService i_wbSecurity)
        {
            bool exit = false;
            bool enter_serverexchange = false;
            int ret = 0;

            UInt32 StatusNr = 0;
            UInt32 Tout = 0;
            // SOut starts at 0xFFFF, so the first status read is always posted. PTout starts at 0,
            // so a timeout of zero is never posted.
            UInt32 SOut = 0xFFFF;
            UInt32 PTout = 0;


            byte[] MessageIn = null;
            UInt32 pIn = 0;

            Logger.Debug("in GetLoaderPassword");

            // A null service falls back to the shared WebService.
            if (i_wbSecurity == null)
            {
                i_wbSecurity = SecurityWebService;
            }

            // For type 4, a signature exchange runs first. Its result is not checked.
            if (type == 4) // WRITE_EEPROM_MEM
            {
                GetDeviceSignature(i_wbSecurity);
            }

            Logger.Debug("Avvio il processo di lettura");

            // The first call starts the function. Only status 85 leads into the polling loop.
            ret = m_commKTag.LOADERCallFamilyFnc(1, type, ref StatusNr, ref Tout, out MessageIn, ref pIn);

            if (ret == 0x100070) // LOADER_FUNCNOTFOUND
            {
                return ret;
            }

            Logger.Debug("pre if");

            if (StatusNr == 85) //start_acq
            {
                // Each round waits 100 ms and calls again. Code 0x1103A runs SeedAndKey and forces
                // one more round through exit; any other non-zero code ends the method with that
                // code.
                do
                {
                    enter_serverexchange = false;
                    exit = false;
                    Thread.Sleep(100);

                    Logger.Debug("in do while");

                    ret = m_commKTag.LOADERCallFamilyFnc(1, type, ref StatusNr, ref Tout, out MessageIn, ref pIn);

                    if (ret == 0x1103A) // PROT_NEEDSERVEREXCHANGE
                    {
                        Logger.Debug("PROT_NEEDSERVEREXCHANGE");
                        enter_serverexchange = true;
                        ret = SeedAndKey(i_wbSecurity);
                        Logger.Debug("rc SeedAndKey: " + ret);
                        if (ret != 0) // LOADER_SUCCESS 
                            return ret;
                        exit = true;
                    }
                    else if (ret == 0x100070) // LOADER_FUNCNOTFOUND
                    {
                        Logger.Debug("PLUGIN_FRFFILENOTPRESENT");
                        return ret;
                    }
                    else if (ret != 0) // LOADER_SUCCESS 
                    {
                        return ret;
                    }
                    // Messages are posted only on rounds without a server exchange, and only when
                    // the status or the timeout changed. DoEvents pumps the current thread's
                    // message queue during this blocking loop.
                    if (!enter_serverexchange)
                    {
                        if (SOut != StatusNr)
                        {
                            if (MessageHandle != IntPtr.Zero)
                            {
                                Messages.PostMessage(MessageHandle, 0x8007u, 0, (int)StatusNr);
                                Application.DoEvents();
                            }
                        }
                        if (Tout != PTout)
                        {
                            if (MessageHandle != IntPtr.Zero)
                            {
                                Messages.PostMessage(MessageHandle, 0x8003u, 0, (int)Tout);
                                Application.DoEvents();
                            }
                            PTout = Tout;
                        }
                        SOut = StatusNr;
                    }
                }
                while ((StatusNr >= 88 && StatusNr <= 97) || (StatusNr == 87 || exit)); // GET_ACQUIRED_SECURITY   // GET_ACQUIRED_PASSWORD  
                Logger.Debug("dopo do while");
                // For example, statuses 85, 88, 90, 86 post 88, 90 and 86 and return 0. A run that
                // ends on status 84 returns 2.
                if (StatusNr != 86) // GET_COMPLETED_SECURITY
                    return 2;
            }
            else
            {
                return 2;
            }

            Logger.Debug("fine GetLoaderPassword");
            return 0;
        }

        /// <summary>
        /// Relays one seed-and-key exchange: it reads the device's packet, asks the server for the
        /// answer, and writes 36 bytes of that answer back to the device. The result is the device
        /// read code, a server code, -99 for a timeout or no internet, or the device write code.
        /// </summary>
        public int SeedAndKey(ISecurityService i_wsSecurityService)
        {
            byte[] TX_PCK = null;
            byte[] RX_PCK = null;



            int rc = 0;
            UInt32 ulL_PCK = 0;

            Logger.Debug("in SeedAndKey");
            rc = m_commKTag.LOADERServerExchangeDataIn(out TX_PCK, ref ulL_PCK);
            Logger.Debug("rc = " + rc);
            if (rc != 0) // LOADER_SUCCESS 
            {
                return rc;
            }

            Thread.Sleep(50);


            // WUT's seed-key flag is true only for the server round trip. It is cleared on every
            // path that reaches this point.
            WUT.SetSeedKeyPresent(true);
            // A null service counts the same as no internet.
            if (i_wsSecurityService != null && i_wsSecurityService.IsInternetAvailable())
            {
                Logger.Debug("prima di ws");
                try
                {
                    rc = i_wsSecurityService.SeedAndKey(TX_PCK, ref RX_PCK);
                }
                catch (System.TimeoutException)
                {
                    DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_INTERNET_TIMEOUT_ERROR", true);
                    rc = -99;
                }
                Logger.Debug("ws rc: " + rc);
                // Each known negative server code shows its own warning text. Other non-zero codes
                // are returned without any message.
                if (rc == -1)
                {
                    DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_SEEDKEY_SN_WRONG", true);
                }
                else if (rc == -33)
                {
                    DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_SEEDKEY_CID_WRONG", true);
                }
                else if (rc == -43)
                {
                    DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_SEEDKEY_SIZE_WRONG", true);
                }
                else if (rc == -44)
                {
                    DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_SEEDKEY_CRC_WRONG", true);
                }
                else if (rc == -45)
                {
                    DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_SEEDKEY_PRT_WRONG", true);
                }
                else if (rc == -46)
                {
                    DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_SEEDKEY_FUNC_WRONG", true);
                }
                else if (rc == -47)
                {
                    DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_SEEDKEY_KEY_ERROR", true);
                }
                else if (rc == -48)
                {
                    DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_SEEDKEY_CRYPT_WRONG_IN", true);
                }
                else if (rc == -49)
                {
                    DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_SEEDKEY_CRYPT_WRONG_OUT", true);
                }
            }
            else
            {
                DeviceManagerSettings.StatusMonitor.SignalWarningMessage("IDS_INTERNET_ERROR", true);
                rc = -99;
            }
            WUT.SetSeedKeyPresent(false);
            Thread.Sleep(50);
            if (rc == 0) // LOADER_SUCCESS 
            {
                Logger.Debug("prima di Out");
                // RX_PCK is sent to the device only after a server result of 0, and always as 36
                // bytes.
                rc = m_commKTag.LOADERServerExchangeDataOut(RX_PCK, 36);
                Logger.Debug("out rc: " + rc);
            }
            return rc;
        }

        /// <summary>
        /// Forwards this serial and the fixed text "ADB" to the service's Sfbk call. Its result is
        /// not returned.
        /// </summary>
        public void Sbfk(ISecurityService i_wsSecurityService)
        {
            i_wsSecurityService.Sfbk(SerialNumber, "ADB");
        }

        /// <summary>
        /// For example, contracts 0x8009 sets car (bit 1) and bike (bit 8) and leaves truck (2),
        /// boat (16) and tractor (32) false. Bit 0x8000 is read by CheckCounters, not here.
        /// </summary>
        void SetDeviceVehicleFlags(UInt16 Contracts)
        {
            m_CarPresent = (Contracts & 1) > 0;
            m_BikePresent = (Contracts & 8) > 0;
            m_TruckPresent = (Contracts & 2) > 0;
            m_TractorPresent = (Contracts & 32) > 0;
            m_BoatPresent = (Contracts & 16) > 0;
        }

        /// <summary>
        /// These values come from the last LoadABL that got past its offline check, or from
        /// deserialization.
        /// </summary>
        public bool IsCarPresent { get { return m_CarPresent; } }

        public bool IsBikePresent { get { return m_BikePresent; } }

        public bool IsTruckPresent { get { return m_TruckPresent; } }

        public bool IsTractorPresent { get { return m_TractorPresent; } }

        public bool IsBoatPresent { get { return m_BoatPresent; } }


        /// <summary>
        /// Carries a message identifier and optional format arguments, for example IDS_PLUGIN_FOUND
        /// with the found plugin's description.
        /// </summary>
        public class ECUMessageFiredEventArgs : EventArgs
        {
            public String IDSMessage;
            public object[] Parameters;
            public ECUMessageFiredEventArgs(String i_IDSMessage, params object[] i_Parameters)
            {
                IDSMessage = i_IDSMessage;
                Parameters = i_Parameters;
            }
        }

        public delegate void ECUMessageFiredHandler(KTagDevice sender, ECUMessageFiredEventArgs args);

        public event ECUMessageFiredHandler ECUMessageFired;

        /// <summary>
        /// Raises the event only when it has subscribers.
        /// </summary>
        private void FireECUMessage(String i_message, params object[] i_params)
        {
            if (ECUMessageFired != null)
            {
                ECUMessageFired(this, new ECUMessageFiredEventArgs(i_message, i_params));
            }
        }

        public delegate void PluginIdentifiedHandler(KTagDevice sender, EventArgs args);

        public event PluginIdentifiedHandler PluginIdentified;
        /// <summary>
        /// The custom add skips a handler equal to one already in the invocation list, so repeated
        /// subscription does not cause repeated calls. Remove works as usual.
        /// </summary>
        public event PluginIdentifiedHandler PluginNotIdentifiedRead
        {
            add
            {
                if (eventPluginNotIdentifiedRead == null || !eventPluginNotIdentifiedRead.GetInvocationList().Contains(value))
                {
                    eventPluginNotIdentifiedRead += value;
                }
            }
            remove
            {
                eventPluginNotIdentifiedRead -= value;
            }
        }
        /// <summary>
        /// Same duplicate guard as PluginNotIdentifiedRead.
        /// </summary>
        public event PluginIdentifiedHandler PluginNotIdentifiedWrite
        {
            add
            {
                if (eventPluginNotIdentifiedWrite == null || !eventPluginNotIdentifiedWrite.GetInvocationList().Contains(value))
                {
                    eventPluginNotIdentifiedWrite += value;
                }
            }
            remove
            {
                eventPluginNotIdentifiedWrite -= value;
            }
        }

        private void FirePluginIdentified()
        {
            if (PluginIdentified != null)
            {
                PluginIdentified(this, new EventArgs());
            }
        }
        /// <summary>
        /// Raised by IdentifyECUAndPlugins for operation "R" when plugin identification returns a
        /// code of 1 or less.
        /// </summary>
        private void FirePluginNotIdentifiedRead()
        {
            if (eventPluginNotIdentifiedRead != null)
            {
                eventPluginNotIdentifiedRead(this, new EventArgs());
            }
        }
        /// <summary>
        /// Raised for operation "W" under the same condition.
        /// </summary>
        private void FirePluginNotIdentifiedWrite()
        {
            if (eventPluginNotIdentifiedWrite != null)
            {
                eventPluginNotIdentifiedWrite(this, new EventArgs());
            }
        }

        /// <summary>
        /// Identify-only operation "I": runs the shared identification with a disposable service,
        /// then reads the ECU info into io_idFile. The external-flash info gathered on the way is
        /// discarded.
        /// </summary>
        public bool IdentifyECU(int i_mode, int i_plugin, ref KTAGCommunication.KTAGCommunication.s_LOADER_IDFILE io_idFile, ref KTAGCommunication.KTAGCommunication.TD_MICRO_INFO io_infoMicro)
        {
            FireECUMessage("IDS_ECU_IDENTIFY");
            KTAGCommunication.KTAGCommunication.TD_EXTFLASH_INFO infoExtFlash = new KTAGCommunication.KTAGCommunication.TD_EXTFLASH_INFO();
            using (KSuiteKtagServices wsKTag = CreateKTagWebservice(""))
            {
                Logger.Debug("prima di IdentiyECUAndPlugins");
                if (!IdentifyECUAndPlugins(i_mode, "I", i_plugin, ref io_infoMicro, ref infoExtFlash, "IDS_IDENTIFY_ECU_UNKNOWN", wsKTag))
                {
                    return false;
                }
            }
            if (!ECUInfo(i_mode, ref io_idFile))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the identification file for the mode. A non-zero device code fires
        /// IDS_IDENTIFY_ERROR and returns false.
        /// </summary>
        public bool ECUInfo(int i_mode, ref KTAGCommunication.KTAGCommunication.s_LOADER_IDFILE io_idFile)
        {
            FireECUMessage("IDS_READ_INFO");
            int rc = m_commKTag.LOADERECUInfo(i_mode, ref io_idFile);
            if (rc != 0) // LOADER_SUCCESS 
            {
                FireECUMessage("IDS_IDENTIFY_ERROR");
                return false;
            }

            return true;
        }

        /// <summary>
        /// A single disconnect whose code is ignored, key prompts included. DisconnectECUNew
        /// repeats while the device keeps asking.
        /// </summary>
        public void DisconnectECU()
        {
            m_commKTag.LOADERDisconnectECU();
        }

        /// <summary>
        /// Repeats the ECU disconnect while the device answers with key on or key off. Each time it
        /// tells WUT which code is awaited, shows the matching error message and pauses one second.
        /// Any other code, success or failure, ends the loop, which has no attempt limit.
        /// </summary>
        public void DisconnectECUNew()
        {
            bool isContinue = true;
            int rc;
            do
            {
                 rc = m_commKTag.LOADERDisconnectECU();
                if (rc == 0x1103E || rc == 0x1103F) // KEY_ON / KEY_OFF
                {
                    String msgIDS;
                    if (rc == 0x1103E)
                    {
                        msgIDS = "IDS_KEY_ON";
                    }
                    else // KEY_OFF
                    {
                        msgIDS = "IDS_KEY_OFF";
                    }
                    WUT.WaitMessageToSW_Message = (uint)rc;
                    WUT.WaitMassageToSW = true;
                    DeviceManagerSettings.StatusMonitor.SignalErrorMessage(msgIDS, true);
                    WUT.WaitMassageToSW = false;
                    Thread.Sleep(1000);
                }
                else
                {
                    isContinue = false;
                }
            } while (isContinue);
        }

        /// <summary>
        /// Writes a backup file back to the ECU. It imports the file into the device, exports the
        /// sections chosen by the plugin's map, recomputes checksums, identifies the ECU with
        /// operation "P", then writes the micro, flash and EEPROM sections in that order. It
        /// returns false with a message at the first failure.
        /// </summary>
        public bool PatchECU(int i_mode, int i_plugin, string i_fileName, ref KTAGCommunication.KTAGCommunication.TD_MICRO_INFO io_infoMicro)
        {
            // The mode is converted to a family code, and SearchFamTable fills stLoaderFamInfo,
            // whose map location later selects the sections.
            int LoaderFamCode = GlobalDevicesDefs.Loader.DSModeTOAlienMode(i_mode);

            LoaderDefs.s_LF stLoaderFamInfo = new LoaderDefs.s_LF();
            // The whole file is read at once; a missing file throws from File.ReadAllBytes.
            byte[] BufferIn = File.ReadAllBytes(i_fileName);

            KTagDeviceClass.SearchFamTable(LoaderFamCode, i_plugin, ref stLoaderFamInfo);

            int rc = m_commKTag.LOADERImportBackup(BufferIn, BufferIn.Length);
            if (rc != 0) // LOADER_SUCCESS 
            {
                DeviceManagerSettings.StatusMonitor.SignalErrorMessage("IDS_BACKUP_WRONG", true);
                return false;
            }
            // Index export code 0x100061 triggers one more import and export. A non-zero result
            // there, or any other non-zero first result, fails with IDS_BACKUP_WRONG.
            rc = m_commKTag.LOADERExportIndex();
            if (rc == 0x100061) // PLUGIN_FRFFILENOTPRESENT
            {
                rc = m_commKTag.LOADERImportBackup(BufferIn, BufferIn.Length);
                if (rc != 0) // LOADER_SUCCESS 
                {
                    DeviceManagerSettings.StatusMonitor.SignalErrorMessage("IDS_BACKUP_WRONG", true);
                    return false;
                }
                rc = m_commKTag.LOADERExportIndex();
                if (rc != 0) // LOADER_SUCCESS 
                {
                    DeviceManagerSettings.StatusMonitor.SignalErrorMessage("IDS_BACKUP_WRONG", true);
                    return false;
                }
            }
            else if (rc != 0) // LOADER_SUCCESS 
            {
                DeviceManagerSettings.StatusMonitor.SignalErrorMessage("IDS_BACKUP_WRONG", true);
                return false;
            }

            // Only the high byte of the map location selects sections; for example, 0x0301 keeps
            // 0x0300. Each section whose mask is fully contained is exported and appended in the
            // order micro, flash, EEPROM.
            ushort wSectionMap = (ushort)(stLoaderFamInfo.PlugIn.enMapLocation & 0xFF00);
            MemoryStream memStreamBackup = new MemoryStream();
            byte[] microSectionBuffer = null;
            uint microSectionSize = 0;

            if ((wSectionMap & LoaderDefs.MICRO_PATCHMEMORY) == LoaderDefs.MICRO_PATCHMEMORY)
            {
                // Export codes are overwritten without a check. The buffers and sizes kept here
                // are reused for the writes below.
                rc = m_commKTag.LOADERDLExportSection(LoaderDefs.SECTION_MICRO, out microSectionBuffer, ref microSectionSize);
                memStreamBackup.Write(microSectionBuffer, 0, (int)microSectionSize);
            }
            byte[] flashSectionBuffer = null;
            uint flashSectionSize = 0;
            if ((wSectionMap & LoaderDefs.EXTFLASH_PATCHMEMORY) == LoaderDefs.EXTFLASH_PATCHMEMORY)
            {
                rc = m_commKTag.LOADERDLExportSection(LoaderDefs.SECTION_FLASH, out flashSectionBuffer, ref flashSectionSize);
                memStreamBackup.Write(flashSectionBuffer, 0, (int)flashSectionSize);
            }
            byte[] eepromSectionBuffer = null;
            uint eepromSectionSize = 0;
            if ((wSectionMap & LoaderDefs.EEPROM_PATCHMEMORY) == LoaderDefs.EEPROM_PATCHMEMORY)
            {
                rc = m_commKTag.LOADERDLExportSection(LoaderDefs.SECTION_EEPROM, out eepromSectionBuffer, ref eepromSectionSize);
                memStreamBackup.Write(eepromSectionBuffer, 0, (int)eepromSectionSize);
            }
            byte[] BufferLast = null;
            BufferLast = memStreamBackup.ToArray();


            // Plugins 158, 681 and 743 get an extra patch step and keep only the micro section.
            // All other plugins get checksums over the whole combined buffer, and a negative
            // checksum result fails.
            switch (i_plugin)
            {
                case 158:
                case 681:
                case 743:
                    KTagDeviceClass.PatchEDC17Volvo(BufferLast, BufferLast.Length);

                    // copy and storage only programmable area
                    byte[] bufferSectionStoraged = new byte[microSectionSize];
                    System.Array.Copy(BufferLast, bufferSectionStoraged, microSectionSize);

                    rc = KTagDeviceClass.CalcolaChecksum(bufferSectionStoraged, bufferSectionStoraged, (int)microSectionSize, true, stLoaderFamInfo, false);

                    memStreamBackup = new MemoryStream();
                    memStreamBackup.Write(bufferSectionStoraged, 0, (int)microSectionSize);

                    break;


                default:
                    rc = KTagDeviceClass.CalcolaChecksum(BufferLast, BufferLast, BufferLast.Length, true, stLoaderFamInfo, true);
                    memStreamBackup = new MemoryStream();
                    memStreamBackup.Write(BufferLast, 0, BufferLast.Length);

                    if (rc < 0)
                    {
                        DeviceManagerSettings.StatusMonitor.SignalErrorMessage("IDS_WRONG_CKS", true);
                        return false;
                    }
                    break;
            }


            // Identification runs only after the data is prepared, using operation "P" and its own
            // service.
            FireECUMessage("IDS_ECU_IDENTIFY");
            KTAGCommunication.KTAGCommunication.TD_EXTFLASH_INFO infoExtFlash = new KTAGCommunication.KTAGCommunication.TD_EXTFLASH_INFO();
            using (KSuiteKtagServices wsKTag = CreateKTagWebservice(""))
            {
                if (!IdentifyECUAndPlugins(i_mode, "P", i_plugin, ref io_infoMicro, ref infoExtFlash, "IDS_PATCH_ECU_UNKNOWN", wsKTag))
                {
                    return false;
                }
            }

            // Rewinds the stream so sections are read back in the order they were appended. Each
            // read fills that section's own export buffer.
            memStreamBackup.Position = 0;

            if ((wSectionMap & LoaderDefs.MICRO_PATCHMEMORY) == LoaderDefs.MICRO_PATCHMEMORY)
            {
                memStreamBackup.Read(microSectionBuffer, 0, (int)microSectionSize);
                byte[] apDiag = null;
                // The micro write passes a null diagnostic buffer with size 4096. A device error
                // becomes an IDS_LOADER_ERROR_ message through LOADERIDSERROR.
                rc = m_commKTag.LOADERWriteMicro(microSectionBuffer, (int)microSectionSize, apDiag, 4096);
                if (rc != 0) // LOADER_SUCCESS 
                {
                    DeviceManagerSettings.StatusMonitor.SignalErrorMessage("IDS_LOADER_ERROR_" + m_commKTag.LOADERIDSERROR(rc), true);
                    return false;
                }
            }
            if ((wSectionMap & LoaderDefs.EXTFLASH_PATCHMEMORY) == LoaderDefs.EXTFLASH_PATCHMEMORY)
            {
                memStreamBackup.Read(flashSectionBuffer, 0, (int)flashSectionSize);
                rc = m_commKTag.LOADERWriteFlash(flashSectionBuffer, (int)flashSectionSize);
                if (rc != 0) // LOADER_SUCCESS 
                {
                    DeviceManagerSettings.StatusMonitor.SignalErrorMessage("IDS_LOADER_ERROR_" + m_commKTag.LOADERIDSERROR(rc), true);
                    return false;
                }
            }
            if ((wSectionMap & LoaderDefs.EEPROM_PATCHMEMORY) == LoaderDefs.EEPROM_PATCHMEMORY)
            {
                memStreamBackup.Read(eepromSectionBuffer, 0, (int)eepromSectionSize);
                rc = m_commKTag.LOADERWriteEeprom(eepromSectionBuffer, (int)eepromSectionSize);
                if (rc != 0) // LOADER_SUCCESS 
                {
                    DeviceManagerSettings.StatusMonitor.SignalErrorMessage("IDS_LOADER_ERROR_" + m_commKTag.LOADERIDSERROR(rc), true);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the mode, connects to the ECU, then identifies the micro and the external flash. It
        /// returns 0 or the code that stopped it.
        /// </summary>
        private int IdentifyECUStepByStep(int i_mode, ref KTAGCommunication.KTAGCommunication.TD_MICRO_INFO io_infoMicro, ref KTAGCommunication.KTAGCommunication.TD_EXTFLASH_INFO io_infoExtFlash, ISecurityService i_wsSecurityService)
        {
            int rc = 0;
            int cont_ecuid = 0;
            bool exit = true, exit_loop = true;
            Logger.Debug("in IdentifyECUStepByStep");
            rc = m_commKTag.LOADERSetMode(i_mode);
            Logger.Debug("SetMode rc: " + rc);
            if (rc == 0) // LOADER_SUCCESS 
            {
                // Connection repeats without limit while the device asks for key on or key off.
                // Each prompt sets WUT's awaited code, shows a warning, clears the wait flag and
                // pauses one second.
                do
                {
                    Logger.Debug("prima di ConenctECU");
                    rc = m_commKTag.LOADERConnectECU();
                    Logger.Debug("connectECU rc: " + rc);
                    if (rc == 0x1103E || rc == 0x1103F) // KEY_ON / KEY_OFF
                    {
                        String msgIDS = "";
                        if (rc == 0x1103E)
                        {
                            msgIDS = "IDS_KEY_ON";
                        }
                        else // KEY_OFF
                        {
                            msgIDS = "IDS_KEY_OFF";
                        }
                        WUT.WaitMessageToSW_Message = (uint)rc;
                        WUT.WaitMassageToSW = true;
                        DeviceManagerSettings.StatusMonitor.SignalWarningMessage(msgIDS, true);                       
                        WUT.WaitMassageToSW = false;
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        exit = false;
                    }
                } while (exit);
            }
            Logger.Debug("prima di secondo if, rc: " + rc);
            if (rc == 0) // LOADER_SUCCESS 
            {
                // Micro identification counts every failed attempt. A server-exchange request runs
                // SeedAndKey and tries again, key prompts wait as above, and any other code stops
                // with that code. The external flash is identified only after the micro succeeds,
                // and its code becomes the result.
                do
                {
                    rc = m_commKTag.LOADERIdentifyMicro(ref io_infoMicro);
                    Logger.Debug("identifyMicro rc: " + rc);
                    if (rc == 0) // LOADER_SUCCESS 
                    {
                        exit_loop = false;
                        rc = m_commKTag.LOADERIdentifyExtFlash(ref io_infoExtFlash);
                        Logger.Debug("identifyExtFlash rc: " + rc);
                    }
                    else
                    {
                        cont_ecuid++;
                        switch (rc)
                        {
                            case 0x1103A: // PROT_NEEDSERVEREXCHANGE 
                                Logger.Debug("prima di SeedAndKey: " + rc);
                                rc = SeedAndKey(i_wsSecurityService);
                                Logger.Debug("SeedAndKey rc: " + rc);
                                // continue in a do-while jumps to the condition, so the loop
                                // repeats while fewer than 80 failures have been counted.
                                continue;
                            case 0x1103E: // KEY ON
                            case 0x1103F: // KEY OFF
                                Logger.Debug("DashBoard ON e OFF");
                                String msgIDS = "";
                                if (rc == 0x1103E)
                                {
                                    msgIDS = "IDS_KEY_ON";
                                }
                                else // KEY_OFF
                                {
                                    msgIDS = "IDS_KEY_OFF";
                                }
                                WUT.WaitMessageToSW_Message = (uint)rc;
                                WUT.WaitMassageToSW = true;
                                DeviceManagerSettings.StatusMonitor.SignalWarningMessage(msgIDS, true);
                                WUT.WaitMassageToSW = false;
                                Thread.Sleep(1000);
                                continue;

                        }
                        exit_loop = false;
                    }
                } while (exit_loop && cont_ecuid < 80);
                // Reaching 80 counted failures replaces the result with 0x1102C, even when the
                // 80th failure was an ordinary error.
                if (cont_ecuid == 80)
                {
                    rc = 0x1102C; // LOADER_NOTIDECU
                }
            }
            return rc;
        }

        /// <summary>
        /// Retries plugin identification for up to 15 failed attempts, but only while the device
        /// asks for a server exchange; each exchange is followed by 500 ms and a purge. It returns
        /// 0, the first other error, or, after 15 exchanges, the last SeedAndKey code.
        /// </summary>
        private int IdentifyPlugin(byte i_mode, ref ushort io_plugin, ISecurityService i_wsSecurityService)
        {
            int rc = 0;
            int cont_plugin = 0;
            bool exit_loop = true;
            do
            {
                rc = m_commKTag.LOADERIdentifyPlugin(i_mode, ref io_plugin);
                Logger.Debug("identifyPlugin rc: " + rc);
                if (rc == 0) // LOADER_SUCCESS 
                {
                    exit_loop = false;
                }
                else
                {
                    cont_plugin++;
                    switch (rc)
                    {
                        case 0x1103A: // PROT_NEEDSERVEREXCHANGE 
                            Logger.Debug("prima di SeedAndKey: " + rc);
                            rc = SeedAndKey(i_wsSecurityService);
                            Logger.Debug("SeedAndKey rc: " + rc);
                            Thread.Sleep(500);
                            m_commKTag.LOADERPurge();
                            break;
                        default:
                            exit_loop = false;
                            break;
                    }
                }
            } while (exit_loop && cont_plugin < 15);
            return rc;
        }

        /// <summary>
        /// Shared identification for the identify, read, write and patch operations. It waits for
        /// internet, runs a certificate transaction tagged with the operation letter, purges,
        /// identifies the ECU and then the plugin, and checks that the plugin found equals
        /// i_plugin. Every failure returns false, with a message or event showing which step
        /// failed.
        /// </summary>
        private bool IdentifyECUAndPlugins(
            int i_mode,
            String i_operation,
            int i_plugin,
            ref KTAGCommunication.KTAGCommunication.TD_MICRO_INFO io_infoMicro,
            ref KTAGCommunication.KTAGCommunication.TD_EXTFLASH_INFO io_infoExtFlash,
            String i_errorMessageString,
            KSuiteKtagServices wsKTag,
            int i_maxInternetConnectionRetries = 1)
        {
            int i;
            // The loop stops when internet is available or after the last allowed try, which is not
            // followed by a pause; with no internet by then the exchange is abandoned. With the
            // default of 1, it makes a single check and never sleeps.
            for (i = 0; i < i_maxInternetConnectionRetries; ++i)
            {
                if (wsKTag.IsInternetAvailable())
                {
                    break;
                }
                if (i < (i_maxInternetConnectionRetries - 1))
                    Thread.Sleep(1000);

            }
            // i reaching the limit means no availability check succeeded.
            if (i == i_maxInternetConnectionRetries)
            {
                DeviceManagerSettings.StatusMonitor.SignalMessage("IDS_NO_INTERNET_CONNECTION", true);
                return false;
            }
            // The certificate code is not checked, so identification goes ahead even after four
            // failed transactions.
            GetDeviceCert((ushort)i_mode, i_operation, i_plugin, wsKTag);
            m_commKTag.LOADERPurge();

            Logger.Debug("prima di IdentifyECUStepByStep");
            int rc = IdentifyECUStepByStep(i_mode, ref io_infoMicro, ref io_infoExtFlash, wsKTag);
            Logger.Debug("IdentifyECUStepByStep rc: " + rc);
            if (rc != 0) // LOADER_SUCCESS 
            {
                // The message text is taken before DisconnectECUNew, which can block while the
                // device keeps asking for key prompts.
                var result = m_commKTag.LOADERIDSERROR(rc);
                DisconnectECUNew();
                DeviceManagerSettings.StatusMonitor.SignalErrorMessage("IDS_LOADER_ERROR_" + result, true);

                return false;
            }

            ushort wIdentifiedPlugin = 0;
            rc = IdentifyPlugin(1, ref wIdentifiedPlugin, wsKTag);
            if (rc != 0) // LOADER_SUCCESS 
            {
                // Codes of 1 or less mean the plugin was not recognized: "R" and "W" fire their
                // events, while "I" and "P" only return false. Higher codes disconnect and show
                // the loader error.
                if (rc <= 1)  // Plugin non riconosciuto
                {
                    if (i_operation.Equals("R")) FirePluginNotIdentifiedRead();
                    else if (i_operation.Equals("W")) FirePluginNotIdentifiedWrite();
                    
                }
                else{
                    var result = m_commKTag.LOADERIDSERROR(rc);
                    DisconnectECUNew();
                    DeviceManagerSettings.StatusMonitor.SignalErrorMessage("IDS_LOADER_ERROR_" + result, true);
                }
                return false;
            }
            
            // A mismatch reports both descriptions with their numbers, for example "name (P681)",
            // and returns false without disconnecting.
            if (wIdentifiedPlugin != i_plugin)
            {
                string pluginFound = KTagDeviceClass.GetDescriptionOfProtocol(GlobalDevicesDefs.Loader.DSModeTOAlienMode(i_mode), wIdentifiedPlugin);
                string pluginSearched = KTagDeviceClass.GetDescriptionOfProtocol(GlobalDevicesDefs.Loader.DSModeTOAlienMode(i_mode), i_plugin);

                FireECUMessage("IDS_PLUGIN_FOUND", string.Format("{0} (P{1})", pluginFound, wIdentifiedPlugin));
                FireECUMessage("IDS_PLUGIN_EXPECTED", string.Format("{0} (P{1})", pluginSearched, i_plugin));
                return false;
            }
            FirePluginIdentified();
            return true;
        }
        /// <summary>
        /// The read operation makes a single internet check before giving up.
        /// </summary>
        public bool ReadECU(int i_mode, int i_plugin, ref KTAGCommunication.KTAGCommunication.TD_MICRO_INFO io_infoMicro, ref KTAGCommunication.KTAGCommunication.TD_EXTFLASH_INFO io_infoExtFlash)
        {
            FireECUMessage("IDS_ECU_IDENTIFY");
            using (KSuiteKtagServices wsKTag = CreateKTagWebservice(""))
            {
                if (!IdentifyECUAndPlugins(i_mode, "R", i_plugin, ref io_infoMicro, ref io_infoExtFlash, "", wsKTag))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The write operation allows up to 15 internet checks with one-second pauses between them,
        /// about 14 s in total, before giving up.
        /// </summary>
        public bool WriteECU(int i_mode, int i_plugin, ref KTAGCommunication.KTAGCommunication.TD_MICRO_INFO io_infoMicro, ref KTAGCommunication.KTAGCommunication.TD_EXTFLASH_INFO io_infoExtFlash)
        {
            FireECUMessage("IDS_ECU_IDENTIFY");
            using (KSuiteKtagServices wsKTag = CreateKTagWebservice(""))
            {
                if (!IdentifyECUAndPlugins(i_mode, "W", i_plugin, ref io_infoMicro, ref io_infoExtFlash, "", wsKTag, 15))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True only when the device returns 0.
        /// </summary>
        public bool SetPlugin(ushort i_protocolCode, ushort i_plugin)
        {
            return m_commKTag.LOADERSetPlugin(i_protocolCode, i_plugin) == 0;
        }

        /// <summary>
        /// Unlike the call inside LoadABL, this one drops the result code.
        /// </summary>
        public void LoadMicroLib()
        {
            m_commKTag.LOADERLoadMicroLib();
        }
        #endregion
    }
}

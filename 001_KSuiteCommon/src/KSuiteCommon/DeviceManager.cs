/*
 * Keeps the registered device classes and at most one registered device, and drives device
 * discovery, registration and removal. SearchForConnectedDevices disconnects known devices and
 * unregisters those failing CheckConnection. When none stay connected, it asks each class for
 * connected devices and hands the new ones to RegisterDevice. RegisterDevice connects the device
 * and, unless updates are skipped, runs user-registration, clock, firmware, library-download and
 * ABL steps before raising DeviceRegistered. Suspend stops registration, unregistration, download
 * checks and searches until Resume searches again. User-registration requests from classes and
 * devices are relayed through UserRegistrationNeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using KSuiteCommon.Devices;
using KSuiteGlobals;
using KSuiteService;

namespace KSuiteCommon
{
    public class DeviceManager : IDeviceRegister, IDeviceManagerSettings
    {
        /// <summary>
        /// Classes added by RegisterDeviceClass, in registration order; MainDevice asks them in
        /// this order and the search loop walks them in it too.
        /// </summary>
        private readonly List<IDeviceClass> m_deviceClasses = new List<IDeviceClass>();
        /// <summary>
        /// Filled only by RegisterDevice, which refuses any device while this list is non-empty, so
        /// it holds at most one device.
        /// </summary>
        private readonly List<IDevice> m_devices = new List<IDevice>();
        /// <summary>
        /// Cleared by Suspend and set by Resume; while false, RegisterDevice, UnregisterDevice,
        /// SearchForConnectedDevices and CheckDownloadDll return at once.
        /// </summary>
        private bool m_isActive = true;

        #region events

        public event DeviceClassRegistrationEventHandler DeviceClassRegistered;
        public event DeviceRegistrationEventHandler DeviceRegistered;
        public event DeviceRegistrationEventHandler DeviceUnregistered;
        public event ConnectedDevicesSearchCompletedEventHandler ConnectedDevicesSearchCompleted;
        public event UserRegistrationNeededEventHandler UserRegistrationNeeded;
        #endregion events
        /// <summary>
        /// The startup directory is the root for downloaded libraries and the temporary download
        /// folder; the status monitor receives warnings, errors and the firmware-skip prompt.
        /// </summary>
        public DeviceManager(string i_applicationStartupDirectory, string i_updateDirectory,
            IStatusMonitor i_statusMonitor)
        {
            ApplicationStartupDirectory = i_applicationStartupDirectory;
            UpdateDirectory = i_updateDirectory;
            StatusMonitor = i_statusMonitor;
        }

        public string ApplicationStartupDirectory { get; private set; }
        public string UpdateDirectory { get; private set; }

        public IStatusMonitor StatusMonitor { get; private set; }

        #region IDeviceRegister Members

        /// <summary>
        /// Returns the backing list itself rather than a snapshot, so callers see later
        /// registrations and removals.
        /// </summary>
        public IEnumerable<IDevice> Devices
        {
            get { return m_devices; }
        }

        /// <summary>
        /// Linear match on SerialNumber: null when nothing matches, the first match when several
        /// do.
        /// </summary>
        public IDevice GetDevice(string i_serialNumber)
        {
            return Devices.Where(d => d.SerialNumber == i_serialNumber).FirstOrDefault();
        }

        /// <summary>
        /// Same lookup as GetDevice followed by an as-cast, so it also yields null when the
        /// matching device is not a TDevice.
        /// </summary>
        public TDevice GetDevice<TDevice>(string i_serialNumber) where TDevice : class, IDevice
        {
            return Devices.Where(d => d.SerialNumber == i_serialNumber).FirstOrDefault() as TDevice;
        }

        /// <summary>
        /// Takes the first registered device of type TDevice; this is not the class-based choice
        /// made by MainDevice.
        /// </summary>
        public TDevice GetMainDevice<TDevice>()  where TDevice : class, IDevice
        {
            return Devices.Where(d => d is TDevice).FirstOrDefault() as TDevice;
        }
        
        public IEnumerable<IDevice> GetDevices() 
        {
            return Devices;
        }

        public IEnumerable<TDevice> GetDevices<TDevice>() where TDevice : class, IDevice
        {
            // Filtering by type first means the as-cast never produces null entries.
            return Devices.Where(d => d is TDevice).Select(d => d as TDevice);
        }

        public bool HasDevices()
        {
            return Devices.Count() > 0;
        }

        public bool HasDevices<TDevice>() where TDevice : class, IDevice
        {
            return Devices.Where(d => d is TDevice).Count() > 0;
        }

        /// <summary>
        /// Asks each registered class in order for its main device and returns the first non-null
        /// answer. It is null when there are no classes or none reports one; m_devices is never
        /// consulted.
        /// </summary>
        public IDevice MainDevice
        {
            get
            {
                foreach (IDeviceClass dc in m_deviceClasses)
                {
                    IDevice d = dc.GetMainDevice();
                    if (d != null) return d;
                }
                return null;
            }
        }

        /// <summary>
        /// SingleOrDefault throws InvalidOperationException when more than one registered class is
        /// a TDeviceClass, and returns null when none is.
        /// </summary>
        public TDeviceClass GetDeviceClass<TDeviceClass>()  where TDeviceClass : class, IDeviceClass
        {
            return m_deviceClasses.Where(dc => dc is TDeviceClass).SingleOrDefault() as TDeviceClass;
        }
        /// <summary>
        /// Hooks the class's user-registration event when it offers one, then adds the class and
        /// raises DeviceClassRegistered with its runtime type. Duplicates are not checked and the
        /// suspend flag is ignored, so registering a class twice adds it twice.
        /// </summary>
        public void RegisterDeviceClass(IDeviceClass i_deviceClass)
        {
            IUserRegistrationNeededObject registrationNeededObject = i_deviceClass as IUserRegistrationNeededObject;
            if (registrationNeededObject != null)
            {
                registrationNeededObject.UserRegistrationController.UserRegistrationNeeded +=
                    RegistrationController_UserRegistrationNeeded;
            }
            m_deviceClasses.Add(i_deviceClass);
            if (DeviceClassRegistered != null)
            {
                DeviceClassRegistered(this, new DeviceClassRegistrationEventArgs(i_deviceClass.GetType()));
            }
        }

        /// <summary>
        /// Returns silently when suspended or when a device of the same class is present. It warns
        /// and returns when any other device is present, and warns and terminates the device when
        /// its version is unsupported. The finally disconnects the device on every path inside the
        /// try, early returns included, so callers must reconnect. An SEHException terminates and
        /// drops the device instead of propagating.
        /// </summary>
        public void RegisterDevice(IDevice i_device, bool i_skipUpdates, bool i_skipManuale = false)
        {
            if (!m_isActive)
            {
                return;
            }
            try
            {
                if (GetDevices().Where(d => d.DeviceClass == i_device.DeviceClass).Count() > 0)
                {
                    return;
                }

                if (GetDevices().Count() > 0)
                {
                    StatusMonitor.SignalWarningMessage("IDS_ONLY_ONE_DEVICE_ALLOWED", true);
                    return;
                }

                if (GetDevice(i_device.SerialNumber) != null)
                {
                    return;
                }

                if (!i_device.isSupportedVersion)
                {
                    StatusMonitor.SignalWarningMessage("IDS_CONTACT_SUPPORT_UNSUPPORTED_VERSION", true);
                    i_device.Terminate(true);
                    return;
                }
                // Connect comes before every device call below, and the finally block undoes it.
                i_device.Connect(false);
                if (!i_skipUpdates)
                {
                    IUserRegistrationNeededObject registrationNeededObject = i_device as IUserRegistrationNeededObject;
                    if (registrationNeededObject != null)
                    {
                        registrationNeededObject.UserRegistrationController.UserRegistrationNeeded +=
                            RegistrationController_UserRegistrationNeeded;
                    }
                    // A failed registration check terminates the device before it is ever added to
                    // m_devices.
                    if (!i_device.CheckUserRegistration())
                    {
                        i_device.Terminate(true);
                        return;
                    }
                }

                if (!i_skipUpdates)
                {
                    i_device.SetTimeDate();
                }

                // Firmware checks need updates enabled and no manual skip requested; the install
                // step below looks only at i_skipUpdates.
                if (!i_skipUpdates && !i_skipManuale)
                {
                    Logger.MinimumSeverity = Logger.LogSeverity.Debug;
                    
                    Logger.Info(" => {0}.CheckForFWUpdates", i_device.GetType().Name);
                    i_device.CheckForFWUpdates();
                    Logger.Info(" {0}.CheckForFWUpdates =>", i_device.GetType().Name);

                }

                if (!i_skipUpdates)
                {
                    Logger.MinimumSeverity = Logger.LogSeverity.Debug;
                    Logger.Info(" => {0}.InstallFWUpdates", i_device.GetType().Name);
                    i_device.InstallFWUpdates();
                    Logger.Info(" {0}.InstallFWUpdates =>", i_device.GetType().Name);
                }

                // The device is added and told of its registration before the download step,
                // because CheckDownloadDll returns early while no device is registered and then
                // works on MainDevice.
                m_devices.Add(i_device);
                i_device.OnRegistration(this);


                if (!i_skipUpdates)
                {
                    ISecureDownload wbsDownload = i_device.SecureDownloadWebService;
                    ISecurityService wbsSecurity = i_device.SecurityWebService;

                    // Both packages append to one list, so a single secure download and a single
                    // copy cover them.
                    List<s_UPDFILEINFO> fileList = new List<s_UPDFILEINFO>();
                    Logger.Info(" => {0}.CheckDownloadDll KSuiteChecksumDll", i_device.GetType().Name);
                    CheckDownloadDll("KSuiteChecksumDll", fileList, wbsDownload, wbsSecurity);
                    Logger.Info(" => {0}.CheckDownloadDll KSuiteDeviceDll", i_device.GetType().Name);
                    CheckDownloadDll("KSuiteDeviceDll", fileList, wbsDownload, wbsSecurity);

                    FileListDownloader lister = new FileListDownloader();
                    Logger.Info(" => {0}.Download files", i_device.GetType().Name);
                    // CopySecureDllDownload expects the files under the temporary folder below the
                    // startup directory, inside each file's Folder subfolder.
                    lister.SecureDownloadFiles(fileList, wbsDownload, ApplicationStartupDirectory, KSuiteStaticGlobals.TempDir);
                    try
                    {
                        // An IOException while copying disconnects the device and becomes
                        // RestartNeededException, which SearchForConnectedDevices rethrows; the
                        // temporary folder is deleted either way.
                        CopySecureDllDownload(fileList);
                    }
                    catch (IOException e)
                    {
                        Logger.Log("Errore: " + e);
                        i_device.Disconnect();
                        throw new RestartNeededException();
                    }
                    finally
                    {
                        string dir = Path.Combine(ApplicationStartupDirectory, KSuiteStaticGlobals.TempDir);
                        if (Directory.Exists(dir))
                        {
                            Directory.Delete(dir, true);
                        }
                    }
                    Logger.Info(" {0}.Download files =>", i_device.GetType().Name);
                    i_device.DisposeWebService();
                }

                if (!i_skipUpdates)
                {
                    // ABL data is updated through the subscription service, and it is loaded only
                    // after the class's family-table data path points at the startup directory.
                    i_device.CheckAndUpdateABL(i_device.SubscriptionService);
                    IDeviceClass deviceClass = i_device.DeviceClass;
                    deviceClass.SetDBFamTableDataPath(this.ApplicationStartupDirectory);
                    Logger.Info(" => {0}.LoadABL", i_device.GetType().Name);
                    i_device.LoadABL();
                    Logger.Info(" {0}.LoadABL =>", i_device.GetType().Name);
                }

                // Raised only after every enabled step has run; exceptions other than SEHException
                // reach the caller after the finally disconnects the device.
                if (DeviceRegistered != null)
                {
                    DeviceRegistered(this, new DeviceRegistrationEventArgs(i_device.GetType(), i_device));
                }
            }
            catch (SEHException)
            {
                // Remove also covers a native fault raised before the device was added, since
                // Remove on an absent item just returns false.
                i_device.DisposeWebService();
                i_device.Terminate(true);
                m_devices.Remove(i_device);
            }
            finally
            {
                i_device.Disconnect();
            }
            Logger.MinimumSeverity = Logger.LogSeverity.Debug;
        }

        /// <summary>
        /// Looks the device up by serial number, so the registered instance is terminated and
        /// removed even when a different object with that serial is passed; the event still carries
        /// the passed object and its type. Unknown devices and a suspended manager are ignored.
        /// </summary>
        public void UnregisterDevice(IDevice i_device)
        {
            if (!m_isActive)
            {
                return;
            }

            IDevice device = GetDevice(i_device.SerialNumber);
            if (device == null)
            {
                return;
            }

            device.Terminate(true);
            m_devices.Remove(device);
            if (DeviceUnregistered != null)
            {
                DeviceUnregistered(this, new DeviceRegistrationEventArgs(i_device.GetType(), i_device));
            }
        }

        /// <summary>
        /// A call made while a search runs only sets a flag, and the running search repeats once it
        /// ends. Known devices are disconnected and rechecked, and failures are unregistered. New
        /// devices are discovered and registered only when no known device stayed connected.
        /// Afterward MainDevice is reconnected and ConnectedDevicesSearchCompleted is raised.
        /// </summary>
        public void SearchForConnectedDevices(bool i_skipUpdates = false)
        {
            if (!m_isActive)
            {
                return;
            }
            if (m_searchingForConnectedDevices)
            {
                m_shouldSearchAgainForConnectedDevices = true;
                return;
            }

            // Cleared before the pass so that only calls arriving during this pass trigger a
            // repeat.
            m_shouldSearchAgainForConnectedDevices = false;
            m_searchingForConnectedDevices = true;
            try
            {
                foreach (IDevice device in Devices)
                {
                    device.Disconnect();
                }

                bool devicesAreConnected = false;
                // Removal is deferred to a second list because UnregisterDevice edits m_devices,
                // which this loop is enumerating.
                List<IDevice> devicesToBeRemoved = new List<IDevice>();
                foreach (IDevice device in Devices)
                {
                    if (device.CheckConnection())
                    {
                        devicesAreConnected = true;
                    }
                    else
                    {
                        devicesToBeRemoved.Add(device);
                    }
                }
                foreach (IDevice device in devicesToBeRemoved)
                {
                    UnregisterDevice(device);
                }

                if (!devicesAreConnected)
                {
                    List<IDevice> newDevices = new List<IDevice>();
                    // Ricerca device con le API effettiva detti "connessi" ma non presente in GetDevice
                    foreach (IDeviceClass deviceClass in m_deviceClasses)
                    {
                        try
                        {
                            // Compares the class's known devices with a fresh search by serial.
                            // Example: known A and B, found B and C; A is unregistered, B is
                            // dropped from the found list as already known, and C becomes a new
                            // device.
                            List<IDevice> registeredDevices = deviceClass.GetDevices().ToList();
                            List<IDevice> devices = deviceClass.SearchForConnectedDevices().ToList();
                            foreach (IDevice device in registeredDevices)
                            {
                                IDevice equalDevice =
                                    devices.Where(d => d.SerialNumber == device.SerialNumber).SingleOrDefault();
                                if (equalDevice == null)
                                {
                                    UnregisterDevice(device);
                                }
                                else
                                {
                                    devices.Remove(equalDevice);
                                }
                            }
                            foreach (IDevice device in devices)
                            {
                                newDevices.Add(device);
                            }

                        }
                        catch (TooManyConnectedDevicesException) //Catturo troppi di device della tessa famiglia 
                        {
                            // A class reporting too many devices is skipped with an error naming
                            // it; the remaining classes are still searched.
                            StatusMonitor.SignalErrorMessage("IDS_TOO_MANY_DEVICES_CONNECTED_CLASS", true, deviceClass.ClassName);
                        }

                    }
                    /*Estratte le famiglie di device e chiamata
                    e chimata la registrazione devices..
                     */
                    foreach (IDevice device in newDevices)
                    {
                        bool skipManualeUpdate = false;
                        // With updates enabled and a non-empty new list, the user is asked whether
                        // to skip firmware updates, and the thread polls the monitor every 500 ms
                        // until it stops waiting. The prompt repeats for each new device.
                        if (!i_skipUpdates && AtLeastOneDeviceCanSkipFWUpdates(newDevices))
                        {
                            bool onWait = true;
                            StatusMonitor.WaitForFWUpdateSkip();
                            while (onWait)
                            {
                                onWait = StatusMonitor.IsWaiting;
                                System.Threading.Thread.Sleep(500);
                            }
                            skipManualeUpdate = StatusMonitor.ShouldSkipFWUpdate; 
                        }
                        // Once one new device registers, RegisterDevice refuses the rest with the
                        // one-device warning.
                        RegisterDevice(device, i_skipUpdates, skipManualeUpdate);
                    }
                }
            }
            catch (SEHException)
            {
            }
            catch (RestartNeededException)
            {
                // Only RestartNeededException and unlisted exceptions reach the caller;
                // SEHException and InvalidOperationException end the search silently.
                throw;
            }
            catch (InvalidOperationException) //Alcuni device non rientrano nella lista enumerabile dei devices
            {
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Reset in finally so that a thrown exception does not leave later searches stuck
                // behind the guard.
                m_searchingForConnectedDevices = false;
            }
            // The repeated search raises the completion event itself, so this pass returns without
            // raising it.
            if (m_shouldSearchAgainForConnectedDevices)
            {
                SearchForConnectedDevices(i_skipUpdates);
                return;
            }
            if (MainDevice != null)

            {
                // RegisterDevice always ends by disconnecting, so the main device is reconnected
                // here.
                MainDevice.Connect(false);
            }
            if (ConnectedDevicesSearchCompleted != null)
            {
                ConnectedDevicesSearchCompleted(this, new EventArgs());
            }
        }

        /// <summary>
        /// True for any non-empty list whatever its devices are; false for null or empty.
        /// </summary>
        private bool AtLeastOneDeviceCanSkipFWUpdates(List<IDevice> devices)
        {
            bool canSkip = false;
            if ((devices != null) && (devices.Count > 0))
            {
                canSkip = true; // FW BUG 3296102 problem with dummyseed devices in reading
            }
            return canSkip;
        }

        /// <summary>
        /// Asks the secure download service which files of the named package the main device needs.
        /// Files passing the MD5 check are appended to L with PackageID and target Folder set.
        /// Requests are keyed by the main device's serial and the package, and GetDeviceOTP is
        /// called with the security service before the query. Nothing is added unless the result is
        /// DOWNLOADLIST_AVAILABLE.
        /// </summary>
        public  void CheckDownloadDll(string i_packageID, List<s_UPDFILEINFO> L, ISecureDownload i_wbsDownload, ISecurityService i_wbsSecurity)
        {
            if (!m_isActive)
            {
                return;
            }
            if (!HasDevices())
            {
                return;
            }
            int result;
            string securePath = string.Empty;
            // Some class must report a main device, since its serial keys the request.
            IDevice mainDevice = MainDevice; // sul device target                                
            i_wbsDownload.SetProductID(mainDevice.SerialNumber); 
            i_wbsDownload.SetPackageID(i_packageID);
            mainDevice.GetDeviceOTP(i_wbsSecurity);
            result = i_wbsDownload.SecureUpdInfo(ref securePath);
            if (result == (int)DownloadResult.DOWNLOADLIST_AVAILABLE)
            {
                List<s_UPDFILEINFO> downloadList = i_wbsDownload.GetDownloadList();
                for (int i = 0; i < downloadList.Count; i++)
                {
                    s_UPDFILEINFO file = downloadList.ElementAt(i);
                    file.PackageID = i_packageID;
                    // Names matched exactly and case-sensitively go straight into the startup
                    // directory and every other file into the Dll subfolder; CopySecureDllDownload
                    // uses Folder for both source and target paths.
                    if (file.PathFileName.Equals("KSCktrl.dll") || file.PathFileName.Equals("KessV2FamTable.dll") || file.PathFileName.Equals("KTagFamTable.dll") || file.PathFileName.Equals("KessCommand.dll") || file.PathFileName.Equals("LoaderCommand.dll") || file.PathFileName.Equals("XCoreCommand.dll")  || file.PathFileName.Equals("xcore32.dll")|| file.PathFileName.Equals("xloader32.dll"))
                    {
                        file.Folder = ""; //files fuori dalla PATH..
                    }
                    else
                    {
                        file.Folder = "Dll"; //files nella sottocartella Dll
                    }
                    // Only files for which the MD5 check returns true are queued; the others are
                    // dropped.
                    if (VersionUtility.VerifyingMD5ToCheckDownload(file))
                    {
                        L.Add(file);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the original sender on, so subscribers see which class or device asked.
        /// </summary>
        private void RegistrationController_UserRegistrationNeeded(object sender, UserRegistrationNeededEventArgs e)
        {
            if (UserRegistrationNeeded != null)
            {
                UserRegistrationNeeded(sender, e);
            }
        }

        /// <summary>
        /// Terminates every registered device but leaves them listed and leaves the manager active.
        /// </summary>
        public void Terminate()
        {
            foreach (IDevice device in m_devices)
            {
                device.Terminate(true);
            }
        }

        /// <summary>
        /// Copies each file, overwriting, from the temporary folder's Folder subfolder into the
        /// matching folder under the startup directory, then deletes the temporary copy. Example:
        /// Folder "Dll" and file x.dll go from startupDir/TempDir/Dll/x.dll to
        /// startupDir/Dll/x.dll. A missing source raises an IOException, which RegisterDevice turns
        /// into RestartNeededException.
        /// </summary>
        private void CopySecureDllDownload(List<s_UPDFILEINFO> i_fileList)
        {
            if (i_fileList.Count > 0)
            {
                foreach (s_UPDFILEINFO file in i_fileList)
                {
                    string dllDir = Path.Combine(ApplicationStartupDirectory, file.Folder);
                    string tmpDir = Path.Combine(ApplicationStartupDirectory, KSuiteStaticGlobals.TempDir, file.Folder); 
                    File.Copy(Path.Combine(tmpDir, file.PathFileName), Path.Combine(dllDir, file.PathFileName), true);
                    File.Delete(Path.Combine(tmpDir, file.PathFileName));
                }
            }
        }

        /// <summary>
        /// Only sets the flag; registered devices are left as they are, and a search already
        /// running continues.
        /// </summary>
        public void Suspend()
        {
           m_isActive = false;
        }

        /// <summary>
        /// Reactivates and at once runs a full search with updates enabled.
        /// </summary>
        public void Resume()
        {
            m_isActive = true;
            SearchForConnectedDevices(false);
        }

        #endregion

        /// <summary>
        /// Set while a search runs; a nested call during it, for example from an event handler,
        /// only sets the repeat flag below.
        /// </summary>
        private bool m_searchingForConnectedDevices;
        private bool m_shouldSearchAgainForConnectedDevices;

        /// <summary>
        /// Handlers receive the manager typed as DeviceManager, except the user-registration relay,
        /// which passes the requesting object.
        /// </summary>
        public delegate void DeviceClassRegistrationEventHandler(DeviceManager sender, DeviceClassRegistrationEventArgs e);
        public delegate void DeviceRegistrationEventHandler(DeviceManager sender, DeviceRegistrationEventArgs e);
        public delegate void ConnectedDevicesSearchCompletedEventHandler(DeviceManager sender, EventArgs e);
        public delegate void UserRegistrationNeededEventHandler(object sender, UserRegistrationNeededEventArgs e);
    }

    /// <summary>
    /// Carries the runtime type of a newly registered class.
    /// </summary>
    public class DeviceClassRegistrationEventArgs : EventArgs
    {
        public Type DeviceClassType { get; set; }

        public DeviceClassRegistrationEventArgs(Type i_deviceClassType)
        {
            DeviceClassType = i_deviceClassType;
        }
    }

    /// <summary>
    /// Carries the device and its runtime type; on unregistration these come from the object passed
    /// to UnregisterDevice.
    /// </summary>
    public class DeviceRegistrationEventArgs : EventArgs
    {
        public Type DeviceType { get; set; }

        public IDevice Device { get; set; }

        public DeviceRegistrationEventArgs(Type i_deviceType, IDevice i_device)
        {
            DeviceType = i_deviceType;
            Device = i_device;
        }
    }
}

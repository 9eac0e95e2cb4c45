/*
 * Represents the KESSv2 device type for the suite. It finds registered devices through the
 * injected device register and probes the hardware for a connected unit. It forwards family-table
 * lookups and import/export work to one static family table. A search connects to the single
 * allowed unit, reads its info, disconnects, builds a device, then asks every registered device to
 * recheck its connection. Update planning first checks the user's registration through the Kess
 * service, then compares the server version with the local Kess.exe version to pick which files to
 * download.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KSuiteService;
using System.Windows.Forms;
using System.Diagnostics;

namespace KSuiteCommon.Devices
{
    public class KESSV2DeviceClass : IDeviceClass, IUserRegistrationNeededObject
    {
        public string ClassName
        {
            get
            {
                return "KESSv2";
            }
        }

        /// <summary>
        /// Static, so every instance and every static wrapper below share one table; a path set
        /// through SetDBFamTableDataPath on any instance applies to all of them.
        /// </summary>
        internal static KSuiteCommon.Devices.Kess.KessFamTable FamTable = new KSuiteCommon.Devices.Kess.KessFamTable();

        private UserRegistrationController m_userRegistrationController = new UserRegistrationController();
        public IDeviceRegister DeviceRegister { get; set; }
        public IDeviceManagerSettings DeviceManagerSettings { get; private set; }

        public UserRegistrationController UserRegistrationController
        {
            get { return m_userRegistrationController; }
        }
        /// <summary>
        /// Combined with a folder in SetDBFamTableDataPath; it is also one of the data files the
        /// update logic watches.
        /// </summary>
        public string FamTableDBName
        {
            get { return "KessV2Device.s3db"; }
        }

        public KESSV2DeviceClass(IDeviceRegister i_deviceRegister, IDeviceManagerSettings i_deviceManagerSettings)
        {
            DeviceRegister = i_deviceRegister;
            DeviceManagerSettings = i_deviceManagerSettings;
        }

        public override string ToString()
        {
            return "KESSV2DeviceClass";
        }

        /// <summary>
        /// Returns null, not an empty sequence, when no register is set, so callers must check for
        /// null before enumerating.
        /// </summary>
        public IEnumerable<IDevice> GetDevices()
        {
            if(DeviceRegister != null)
            {
                return DeviceRegister.GetDevices<KESSV2Device>();
            }
            return null;
        }

        public IEnumerable<KESSV2Device> GetKESSV2Devices()
        {
            if (DeviceRegister != null)
            {
                return DeviceRegister.GetDevices<KESSV2Device>();
            }
            return null;
        }

        /// <summary>
        /// Like GetDevices, yields null when no register is set; otherwise the register decides
        /// which device counts as main.
        /// </summary>
        public IDevice GetMainDevice()
        {
            if(DeviceRegister != null)
            {
                return DeviceRegister.GetMainDevice<KESSV2Device>();
            }
            return null;
        }

        public KESSV2Device GetMainKESSV2Device()
        {
            if (DeviceRegister != null)
            {
                return DeviceRegister.GetMainDevice<KESSV2Device>();
            }
            return null;
        }

        /// <summary>
        /// Returns true without adding anything to io_fileList.
        /// </summary>
        public bool CheckForUpdates(List<s_UPDFILEINFO> io_fileList)
        {
            return true;
        }

        /// <summary>
        /// Appends files to download to io_fileList and returns false only when the registration
        /// check fails. A missing main device, a server error or an older server version all return
        /// true with nothing added.
        /// </summary>
        private bool UpdateKESSApplication(List<s_UPDFILEINFO> io_fileList)
        {
            KESSV2Device l_dev = GetMainKESSV2Device();

            if (l_dev == null)
            {
                return true;
            }

            string l_serialId = l_dev.SerialNumber;

            // Kess app doesn't communicate directly with server.
            // The Framework does.
            // We need to check the Kess user registration before proceeding with Update
            using (KSuiteKessServices l_kSuiteKessServices = new KSuiteKessServices())
            {
                // The check runs before any version lookup, so a failed registration stops the
                // update with no files added.
                if (!m_userRegistrationController.CheckUserRegistration(l_kSuiteKessServices, l_serialId, l_dev, DeviceRegister, DeviceManagerSettings.StatusMonitor))
                {
                    return false;  // Deregistered during checking registration
                }
            }


            // Overwritten by KSuiteUpdInfo; only K_NOERROR lets the file selection run.
            int nRet = 1 ;     // assume default that there is no update.
            string sRetVer = String.Empty;

            // Serves as the local version when Kess.exe is not found in the application's startup
            // folder.
            string sOldVer = "0.00.00";
            List<s_UPDFILEINFO> fileList = new List<s_UPDFILEINFO>();

            string sToDir = "KSuiteKess";
            String sExeFile = @"Kess.exe";
            String sFamTdbFile = "KessV2Device.s3db"  ;
            String sCommandFile = @"KessCommand.txt";
            String sFamTableFile = @"KessV2FamTable.txt";
            string sLicenseFile = @"KessCktrl.txt";



            using (KSuiteLauncherServices kesslauncher = new KSuiteLauncherServices())
            {
                kesslauncher.SetProductID(l_serialId);
                kesslauncher.SetPackageID(sToDir);
                nRet = kesslauncher.KSuiteUpdInfo(ref sRetVer);


                if (nRet == (int)KSuiteService.K_ERRCODE.K_NOERROR)
                {
                    // Get existing application version
                    if (System.IO.File.Exists(System.IO.Path.Combine(Application.StartupPath, sExeFile)))
                    {
                        FileVersionInfo verInfo = FileVersionInfo.GetVersionInfo(System.IO.Path.Combine(Application.StartupPath, sExeFile));
                        // Builds the same zero-padded form as the default, e.g. file version 2.5.3
                        // gives "2.05.03".
                        sOldVer = String.Format("{0}.{1:00}.{2:00}", verInfo.FileMajorPart, verInfo.FileMinorPart, verInfo.FileBuildPart);
                    }


                    // Compare Version
                    // sRetVer : server version
                    // sOldVer : local version
                    int nResult = VersionUtility.ConvertVersionToCheckDownload(sRetVer, sOldVer);
                    // A negative result skips every file. Zero means equal versions: the
                    // executable is left out, but the data files may still be added if their MD5
                    // check passes. A positive result also adds Kess.exe.
                    if (nResult >= 0)
                    {
                        fileList = kesslauncher.GetDownloadList();
                        for (int i = 0; i < fileList.Count; i++)
                        {
                            s_UPDFILEINFO fileInfo = fileList.ElementAt(i);
                            // Every entry is stamped with the package name and an empty folder
                            // before it is matched, so added entries carry those values.
                            fileInfo.PackageID = sToDir;
                            fileInfo.Folder = "";

                            // Names match case-insensitively; any file that matches none of the
                            // five names is never added.
                            if (fileInfo.PathFileName.Equals(sExeFile, StringComparison.OrdinalIgnoreCase))
                            {
                                if (nResult > 0)
                                {
                                    io_fileList.Add(fileInfo);
                                }
                            }
                           else if (fileInfo.PathFileName.Equals(sCommandFile, StringComparison.OrdinalIgnoreCase) || fileInfo.PathFileName.Equals(sFamTableFile, StringComparison.OrdinalIgnoreCase)
                                   || fileInfo.PathFileName.Equals(sLicenseFile, StringComparison.OrdinalIgnoreCase) || fileInfo.PathFileName.Equals(sFamTdbFile, StringComparison.OrdinalIgnoreCase))
                            {
                                if (VersionUtility.VerifyingMD5ToCheckDownload(fileInfo))
                                {
                                    io_fileList.Add(fileInfo);
                                }
                            }

                        }
                    }

                }
            }

            return true;
        }

        /// <summary>
        /// An iterator, so no hardware access happens until the caller enumerates. Yields at most
        /// one device. With no unit attached it yields nothing but still rechecks registered
        /// devices.
        /// </summary>
        public IEnumerable<IDevice> SearchForConnectedDevices()
        {
            int nRet;

            System.Collections.Generic.IEnumerable<uint> kessLocIDs = null;
            // Current approach is to create a new device each time on re-connect
            // Probably would need to validate with kess device
            // that it is the same device and reinitialize anyawy!

            KESSCommunication.KESSCommunication kess_device = new KESSCommunication.KESSCommunication();
            KESSV2Device l_foundDevice = null;

            kessLocIDs = kess_device.GetKESSDevicesLocID();

            // Two or more attached units throw before any connection is tried; the exception
            // surfaces on the first MoveNext.
            if (kessLocIDs.Count() > 1)
            {
                throw new TooManyConnectedDevicesException();
            }
            else
            {
                foreach (uint locid in kessLocIDs)
                {
                    // Connect to new devices
                    try
                    {
                        // Only a K_NOERROR result leads to reading info and building a device;
                        // other codes yield nothing.
                        nRet = kess_device.KESSConnectID(locid);
                        if (nRet == (int)KSuiteService.K_ERRCODE.K_NOERROR)
                        {
                            kess_device.KESSInfo();
                            // The device is built from DeviceInfo read while the connection is
                            // open, before the finally block disconnects.
                            l_foundDevice = new KESSV2Device(locid, kess_device.DeviceInfo, DeviceManagerSettings, DeviceRegister);
                        }
                    }
                    finally
                    {
                        // Disconnects whether the connect succeeds, fails or throws, so the unit
                        // is released before the device is yielded.
                        kess_device.KESSDisconnect();
                    }


                    if (l_foundDevice != null)
                    {
                        yield return l_foundDevice;
                    }
                }

                // check existing devices that should be there but aren't
                foreach (KESSV2Device l_deviceICheck in  DeviceRegister.GetDevices<KESSV2Device>())
                {
                    // Runs only after the caller has enumerated past the yielded device, so
                    // callers that stop early skip this recheck.
                    l_deviceICheck.CheckConnection();
                }
            }
        }

        /// <summary>
        /// Opens a fresh communication object and connects it by the device's location ID. A null
        /// device does nothing, and the connect result is not passed back.
        /// </summary>
        public void ActivateDevice(KESSV2Device i_device)
        {
            KESSCommunication.KESSCommunication kess_device = new KESSCommunication.KESSCommunication();

            if (i_device != null)
            {
                kess_device.KESSConnectID(i_device.LocationID);
            }
        }

        public void ActivateMainDevice()
        {
            // If no main device is registered, the null passed on makes this do nothing.
            ActivateDevice(GetMainKESSV2Device());
        }

        public void SetDBFamTableDataPath(string path)
        {
            // For example, a path of "data" sets the table's database to "data\KessV2Device.s3db".
            FamTable.KESSSetDBDataPath(System.IO.Path.Combine(path, FamTableDBName));
        }

        public static void SetDLLPath_DS(string path)
        {
            FamTable.KESSSetDLLPath_DS(path);
        }

        /// <summary>
        /// This and the static methods below forward straight to the shared table and return its
        /// integer codes unchanged.
        /// </summary>
        public static int ModeOfKessFam(int KessFam)
        {
            return FamTable.KESSModeOfKessFam(KessFam);
        }

        public static int GeniusFamFromKessFam(int ModeID, int KessFam)
        {
            return FamTable.KESSGeniusFamFromKessFam(ModeID, KessFam);
        }

        /// <summary>
        /// io_FamTable is passed by reference so the table can fill in the matching family record.
        /// </summary>
        public static int SearchFamTable(int GeniusFam, ref KSuiteCommon.Devices.Kess.KESSDefs.s_KF io_FamTable)
        {
            return FamTable.KESSSearchFamTable(GeniusFam, ref io_FamTable);
        }

        public static int SearchBlockTable(int GeniusFam, ref KSuiteCommon.Devices.Kess.KESSDefs.s_KB BlockTable)
        {
            return FamTable.KESSSearchBlockTable(GeniusFam, ref BlockTable);
        }

        public static int LoadTables(bool isSlave, string Release)
        {
            return FamTable.KESSLoadTables(isSlave, Release);
        }

        public static void SetFamABL(bool[] Abilitations)
        {
            FamTable.KESSSetFamABL(Abilitations);
        }

        public static int Export(KSuiteCommon.Devices.Kess.KESSDefs.s_KF pKF, KSuiteCommon.Devices.Kess.KESSDefs.s_KB pKB,int PlugIn,byte[] FileData, int FileSize, out byte[] DestBuffer)
        {
            // DestBuffer is whatever the table produces from FileData and the family and block
            // records.
            return FamTable.KESSExport(pKF, pKB, PlugIn, FileData, FileSize, out DestBuffer);
        }

        public static int Import(KSuiteCommon.Devices.Kess.KESSDefs.s_KF pKF, KSuiteCommon.Devices.Kess.KESSDefs.s_KB pKB, int PlugIn, byte[] FileData, int FileSize, byte[] OriData, int OriSize,out byte[] DestBuffer)
        {
            // Takes the original data and its size in addition to the file, and the table writes
            // its result to DestBuffer.
            return FamTable.KESSImport(pKF, pKB,PlugIn,FileData, FileSize,OriData, OriSize, out DestBuffer);
        }

        public static int CheckNeedOri(int KessFam, byte[] FileData, int FileSize)
        {
            // Passes the family number, the file bytes and their size to the table and returns its
            // integer result.
            return FamTable.KESSCheckNeedOri(KessFam, FileData, FileSize);
        }
    }
}

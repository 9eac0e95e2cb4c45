using System;
using System.Collections.Generic;
using System.IO;

namespace KSuiteService
{
    /// <summary>
    /// This is a value type, so an element read from a List is a copy. Changing Update on it has no
    /// effect until the element is written back.
    /// </summary>
    public struct s_UPDFILEINFO
    {
        public string Type;
        public string Lang;
        public string PathFileName;
        public string MD5;
        public string PackageID;
        public string Folder;
        /// <summary>
        /// Size is an int, so this struct cannot describe files of 2 GB or more.
        /// </summary>
        public int Size;
        public int Id;
        public bool Update;
        public uint CRC32;
    }

    public struct s_DATA
    {
        public string Name;
        public string Email;
        public string Email2;
        public string Phone;
        public string CellPhone;
        public string Fax;
        public string Address1;
        public string Address2;
        public string CAP;
        public string City;
        public string Provincia;
        public string Nation;
        public string Language;
        public string FirstName;
        public string LastName;
        public string Website;
        public string CodiceFiscale;
        public string VATIN;
    }

    public enum K_ERRCODE
    {
        /// <summary>
        /// Only zero has a name. Other integers cast to this enum stay legal but unnamed.
        /// </summary>
        K_NOERROR = 0,
    }

    public enum DownloadResult
    {
        DOWNLOADLIST_AVAILABLE = 0,
    }

    public interface IInternetAvailableCheck
    {
        bool IsInternetAvailable();
    }

    public interface IProductHandler
    {
        void SetProductID(string id_sn);
        void SetPackageID(string cat_prd);
    }

    public interface ISecurityService : IInternetAvailableCheck
    {
        int GetDeviceOTP();
        int GetDeviceSeed(ref long i_seed);
        int SendDeviceSignature(byte[] io_signature);
        byte[] GetSignature();
        /// <summary>
        /// With ref, the implementation may replace data_out with a new array, so earlier
        /// references to it can go stale.
        /// </summary>
        int SeedAndKey(byte[] data_in, ref byte[] data_out);
        void Sfbk(string SN, string Ccd);
        bool HasSignature();
    }

    public interface ISubscriptionInfoService : ISecurityService
    {
        int GetABL(ref MemoryStream Abl);
        Data.DeviceSubscriptionInfoOverview GetDevicesSubscriptionInfoByCustomerID(string i_preferredKTagDeviceSerialNumber, string i_preferredKESSDeviceSerialNumber);
    }

    public interface IUserRegistrationCheck : ISecurityService, IProductHandler
    {
        void SetMessageHandle(IntPtr Handle);
        int CheckProduct();
        /// <summary>
        /// UserData is a struct passed by ref, so the implementation can change the caller's copy.
        /// </summary>
        int RegisterUser(ref s_DATA UserData, string i_imageLogoFilePath);
        s_DATA GetRegisteredUserInfo();
        string GetRegisteredUserLogoImage();
    }

    public interface ISecureDownload : IProductHandler
    {
        int SecureUpdInfo(ref string Version);
        List<s_UPDFILEINFO> GetDownloadList();
        int SecureDownloadFile(string Section, string PathFileName, int Size, ref byte[] dlFile, int idFile);
    }

    public interface IEmailCheckWebService
    {
        bool CheckEmail(string i_email);
    }

    public interface IKSuiteDownload : IProductHandler
    {
        int DownloadKsuiteFile(string Section, string PathFileName, int Size, ref byte[] dlFile);
    }

    public delegate void PacketDownloadedHandler(object sender, PacketDownloadedEventArgs e);

    public class PacketDownloadedEventArgs : EventArgs
    {
        public int PacketSize { get; set; }
    }

    public class AnalyticsException : Exception
    {
        public AnalyticsException(string message) : base(message)
        {
        }
    }
}

using System;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using KSuiteGlobals;
using KSuiteService;

namespace KSuiteCommon
{
    public abstract partial class UserDataForm : BaseButtonForm
    {
        #region Variable Declaration
        /// <summary>
        /// set the serial number of the device
        /// </summary>
        public string m_deviceSN;
        /// <summary>
        /// Folder where the database files are stored.
        /// </summary>
        public string m_dataDirectory;
        /// <summary>
        /// Name of the system database file.
        /// </summary>
        public string m_sysDBname;
        /// <summary>
        /// Variable to store full file path and name of The  usefull asset: Logo.
        /// </summary>
        public string m_InternaLogo;
        /// <summary>
        /// Variable to store full file path and name of The usefull asset: Logo.
        /// </summary>
        public string m_FormLogo;
        /// <summary>
        /// Variable to store full file path and name of The usefull asset: Label.
        /// </summary>
        public string m_FormTitleID;
        /// <summary>
        /// Full path of the system database file.
        /// </summary>
        public string m_systemDatabasePath;
        /// <summary>
        /// object of user which contain name of the customer ,their credential and the address
        /// </summary>
        private s_DATA userInfo;

        #endregion
        #region Psubblic Properties
        /// <summary>
        /// fill the user information from the form to s_DATA object.
        /// </summary>
        public s_DATA FillUserData
        {
            // Writes into the single shared userInfo instance and returns it, so every caller gets
            // the same object and a later read overwrites values an earlier caller is still
            // holding.
            get
            {
                userInfo.FirstName = txtRegNome.Text;
                userInfo.LastName = txtRegCognome.Text;
                userInfo.Name = txtRegRagSociale.Text;
                userInfo.Nation = txtRegNation.Text;
                userInfo.Provincia = txtRegCountyState.Text;
                userInfo.CAP = txtRegZipCode.Text;
                userInfo.City = txtRegCity.Text;
                userInfo.Address1 = txtRegAddress.Text;
                userInfo.Phone = txtRegPhone.Text;
                userInfo.CellPhone = txtRegMobile.Text;
                userInfo.Email = txtReg1stMail.Text;
                userInfo.Email2 = txtReg2ndMail.Text;
                userInfo.Website = txtRegWebSite.Text;
                userInfo.Language = ConvertiCodiceLinguaggio();
                // Address2 and Fax have no input on this form and are always blanked, discarding
                // whatever the setter was given for them.
                userInfo.Address2 = "";
                userInfo.Fax = "";
                return userInfo;
            }
            // The confirmation e-mail boxes are not filled here, so after loading a record they
            // stay as they were.
            set
            {
                txtRegNome.Text = value.FirstName;
                txtRegCognome.Text = value.LastName;
                txtRegRagSociale.Text = value.Name;
                txtRegNation.Text = value.Nation;
                txtRegCountyState.Text = value.Provincia;
                txtRegZipCode.Text = value.CAP;
                txtRegCity.Text = value.City;
                txtRegAddress.Text = value.Address1;
                txtRegPhone.Text = value.Phone;
                txtRegMobile.Text = value.CellPhone;
                txtReg1stMail.Text = value.Email;
                txtReg2ndMail.Text = value.Email2;
                txtRegWebSite.Text = value.Website;
            }
        }

        #endregion
        #region Constructors
        /// <summary>
        /// constructor for the form of UserDataForm containing the logo form
        /// string i_deviceSerialNumber ::store the serail nbr of the device
        /// string i_dataDirectory ::store the path where database files are available 
        /// string i_systemDatabaseName ::name of the database which exits in the folder 
        /// </summary>
        /// <param name="FormLogo">Variable to store full file path and name of The Label Image</param>
        /// <param name="FormTitleID">Title text type stored using label</param>
        /// <param name="InternalLogo">Variable to set  file path and name of The mergin logo image</param>
        public UserDataForm(string FormLogo, string FormTitleID, string InternalLogo, string i_deviceSerialNumber, string i_dataDirectory, string i_systemDatabaseName)
            : base(FormLogo, FormTitleID, InternalLogo)
        {
            this.m_deviceSN = i_deviceSerialNumber;
            // Path.Combine throws if either argument is null.
            this.m_systemDatabasePath = Path.Combine(i_dataDirectory, i_systemDatabaseName);
            this.m_sysDBname = i_systemDatabaseName;
            this.m_dataDirectory = i_dataDirectory;
            this.m_InternaLogo = InternalLogo;
            this.m_FormLogo = FormLogo;
            this.m_FormTitleID = FormTitleID;
            // The fields above are assigned before InitializeComponent so they are set before any
            // control is created.
            InitializeComponent();
            this.CenterScreen();
            // The inherited button row is hidden and disabled; this form relies on its own panels
            // instead.
            this.ButtonsContainer.Visible = false;
            this.ButtonsContainer.Enabled = false;
        }

        #endregion
        #region Events Handled

        /// <summary>
        /// close the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackHomePanel_Click(System.Object sender, System.EventArgs e)
        {
            // Abort, not Cancel, lets the caller tell going back home apart from a cancel.
            this.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.Close();
        }
        #endregion
        #region Helper Method
        /// <summary>
        /// we check the file before it going to open:
        /// executables are rejected, and if the file is greater than 2MB a warning is given.
        /// string fileName::store the full file path with name.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool TestFile(string fileName)
        {
            bool result = true;
            // Divisor that turns a byte count into MB, 1024 * 1024.
            double bytesPerMB = 1.048576e+6;
            double maxMB = 2.0;

            // The whole file is read into memory before either check runs, so a missing or
            // unreadable file throws here rather than returning false.
            byte[] fileByteArray = File.ReadAllBytes(fileName);

            // A file starting with the bytes 'M' 'Z' is a DOS/Windows executable header and is
            // rejected without a message; the length test keeps a file of zero or one byte from
            // indexing out of range.
            if (fileByteArray.Length >= 2 && fileByteArray[0] == 0x4D && fileByteArray[1] == 0x5A)
            {
                result = false;
            }

            // The size is compared in mebibytes, where bytesPerMB is 1,048,576 bytes; a
            // 2,097,152-byte file gives exactly 2.0 and passes, and one more byte fails with a
            // warning.
            if (fileByteArray.LongLength / bytesPerMB > maxMB)
            {
                // Both checks run independently, so an oversized executable is rejected and also
                // shows the size warning.
                Localizer.WarningMessage("IDS_LOGO_IMAGE_TOO_BIG");
                result = false;
            }
            return result;
        }
     
        /// <summary>
        /// retreive the langauge code and puts into the string converted from int
        /// </summary>
        /// <returns></returns>
        private string ConvertiCodiceLinguaggio()
        {
            String linguaggio = string.Empty;
            // The code is looked up by the current global language id, so the tag reflects the
            // language at the moment the data is read, not when the form opened.
            if (KSuiteStaticGlobals.CodiciLingua.TryGetValue(KSuiteStaticGlobals.LanguageId, out linguaggio))
            {
                return linguaggio;
            }

            // With no mapping for the current id the record's Language becomes null, not empty.
            return null;
        }
        #endregion
    }
}

using System;
using System.ComponentModel;
using MD5COMPUTE;
using System.Net;

namespace KSuiteService
{
    public class KSuiteProtServices: IDisposable
    {
        private const int SRV_TIMEOUT_ms = 60000;  //60s

        private bool disposed = false;

        /// <summary>
        /// Every call goes through this one service proxy, which is released by Dispose.
        /// </summary>
        private KSuiteService.ProtServices.prot Prot = new ProtServices.prot();

        /// <summary>
        /// Stays empty until set by the constructor or SetSN, and it is sent as-is with every
        /// request.
        /// </summary>
        private string m_SN = string.Empty;

        /// <summary>
        /// Every request sends all 128 bytes, whatever length was passed to SetSignature.
        /// </summary>
        private Byte[] Signature = new byte[128];

        public enum PROTWBSERR : int
        {
            /// <summary>
            /// Returned only by SendSetupLog when the web call fails with a WebException.
            /// </summary>
            [Description("P_ERR_WBS")]
            P_ERR_WBS = -999,
        };

        public KSuiteProtServices() {
            // Both constructors must apply the 60 second timeout to the proxy.
            Prot.Timeout = SRV_TIMEOUT_ms;
        }
        public KSuiteProtServices(string SN)
        {
            Prot.Timeout = SRV_TIMEOUT_ms;
            m_SN = SN;
        }

        public void SetSN(string SN)
        {
            m_SN = SN;
        }

        public void SetSignature(Byte[] Sign)
        {
            // A Sign longer than 128 bytes throws. A shorter one overwrites only the leading
            // bytes, and the rest keep their earlier values.
            Array.Copy(Sign, Signature, Sign.Length);
        }

        ~KSuiteProtServices()
        {
            this.Dispose(false);

            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object of the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources
            Dispose(true);

            // Tell the GC that the Finalize process no longer needs
            // to be run for this object.
            GC.SuppressFinalize(this);
        }
        //-----------------------------------------------------------------
        private void Dispose(bool disposing)
        {
            // Run only once.
            if (!this.disposed)
            {
                // If disposing is true, dispose of all managed 
                // resources. 
                if (disposing)
                {
                    // Dispose of the managed resources here 
                    this.Prot.Dispose();
                }

                // Indicate that the instance has been disposed.
                this.disposed = true;
            }
        }

        public int SendPCKD1(Byte[] pckD1, ushort Mode, ref Byte[] pckS1)
        {
            try
            {
                // A WebException is rethrown as a plain Exception with the same message and the
                // original kept as the inner exception. Other exceptions pass through unchanged.
                return Prot.pck_d1(m_SN, pckD1, Mode, ref pckS1,Signature);
            }
            catch (WebException WebEx)
            {
                string strError = WebEx.Message;
                throw new Exception(strError,WebEx);
            }
        }

        public int SendPCKD2(Byte[] pckD2, ref Byte[] pckS2)
        {
            try
            {
                return Prot.pck_d2(m_SN,pckD2,ref pckS2, Signature);
            }
            catch (WebException WebEx)
            {
                string strError = WebEx.Message;
                throw new Exception(strError, WebEx);
            }
        }

        public int SendSetupLog(string LogCode, string LogText)
        {
            try
            {
                // Unlike the packet calls, a network failure here returns P_ERR_WBS (-999) instead
                // of throwing.
                return Prot.sendsetuplog(m_SN, LogCode, LogText, Signature);
            }
            catch (WebException)
            {
                return (int)PROTWBSERR.P_ERR_WBS;
            }
        }
    }
}

/*
 * Wraps the Kv2prot SOAP proxy so each call carries the stored serial number and 128-byte
 * signature, with a 60-second timeout. Serial and signature are meant to be set before the Send
 * methods run; otherwise an empty serial and whatever the signature array holds are sent.
 */
using System;

namespace KSuiteService
{
    public class KSuiteKV2ProtServices : IDisposable
    {
        public enum PROTWBSERR
        {
            /// <summary>
            /// -999 is the value SendSetupLog returns when the web call fails.
            /// </summary>
            [System.ComponentModel.Description("P_ERR_WBS")] P_ERR_WBS = -999
        }
        private string m_SN = string.Empty;
        private KV2ProtServices.Kv2prot Prot = new KV2ProtServices.Kv2prot();
        private byte[] Signature = new byte[128];

        /// <summary>
        /// Anything less than this would often see timeout on updates
        /// </summary>
        private const int SRV_TIMEOUT_ms = 60000;
        private bool disposed = false;

        public KSuiteKV2ProtServices()
        {
            Prot.Timeout = SRV_TIMEOUT_ms;
        }

        public KSuiteKV2ProtServices(string SN)
        {
            Prot.Timeout = SRV_TIMEOUT_ms;
            m_SN = SN;
        }

        public void SetSN(string SN)
        {
            m_SN = SN;
        }

        public void SetSignature(byte[] Sign)
        {
            // Copies into the fixed array: a longer input throws, a shorter one overwrites only
            // the leading bytes and leaves the rest as before.
            Array.Copy(Sign, Signature, Sign.Length);
        }
        ~KSuiteKV2ProtServices()
        {
            Dispose(false);
            GC.SuppressFinalize(this);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    Prot.Dispose();
                }
            }
            disposed = true;
        }

        public int SendPCKD1(byte[] pckD1, ref byte[] pckS1)
        {
            try
            {
                return Prot.pck_d1(m_SN, pckD1, ref pckS1, Signature);
            }
            catch (System.Net.WebException exc)
            {
                string exMsg = exc.Message;
                // Rewraps network failures as a plain Exception with the same message and the
                // original as inner exception; other exceptions pass through unchanged.
                throw new Exception(exMsg, exc);
            }
        }

        public int SendPCKD2(byte[] pckD2, ref byte[] pckS2, byte[] Prt)
        {
            try
            {
                return Prot.pck_d2(m_SN, pckD2, ref pckS2, Prt, Signature);
            }
            catch (System.Net.WebException exc)
            {
                string exMsg = exc.Message;
                throw new Exception(exMsg, exc);
            }
        }

        public int SendSetupLog(string LogCode, string LogText)
        {
            try
            {
                return Prot.sendsetuplog(m_SN, LogCode, LogText, Signature);
            }
            catch (System.Net.WebException)
            {
                // Unlike the packet calls, a logging failure is swallowed and reported as
                // P_ERR_WBS.
                return (int)PROTWBSERR.P_ERR_WBS;
            }
        }
    }
}

/*
 * Base for polling threads: the constructor starts DoWork on a new thread, the setters feed flags
 * it reads, and RequestStop sets StoppedThread and waits for it.
 */
using System.Linq;
using System.Threading;

using log4net.Appender;

namespace KSuiteCommon.Devices
{
    public class WakeUpThread
    {
        protected bool CertPresent = false;
        protected bool SeedKeyPresent = false;
        
        protected int Timeout = 0;
        protected volatile bool StoppedThread = false;
        protected Thread T;

        public WakeUpThread()
        {
            // DoWork is virtual, so a subclass override starts running before the subclass
            // constructor body finishes.
            T = new Thread(DoWork);
            T.Start();
        }

        public void SetCertPresent(bool CertPres)
        {
            CertPresent = CertPres;
        }

        public void SetSeedKeyPresent(bool SeedKeyPres)
        {
            SeedKeyPresent = SeedKeyPres;
        }

        public int GetTimeout()
        {
            return Timeout;
        }

        public void SetTimeout(int Time)
        {
            Timeout = Time;
        }

        public virtual void DoWork()
        {
        }

        public void RequestStop()
        {
            StoppedThread = true;
            T.Join();
        }        
    }
}

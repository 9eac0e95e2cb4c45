using System;
using System.Threading;

namespace KSuiteCommon.Devices.Kess
{
    /// <summary>
    /// Keeps the device busy with repeated calls while a certificate exchange or a seed/key
    /// exchange is pending.
    /// </summary>
    public class KESSWakeUpThread : WakeUpThread
    {
        /// <summary>
        /// Override method that do the work
        /// </summary>
		public override void DoWork()
		{
            base.DoWork();
            
            Logger.Debug("in Execute KESSWakeUpThread");

            while (!StoppedThread)
            {
                // TP If required
                if (this.CertPresent)
                {
                    Timeout++;
                    Logger.Debug("Timeout: " + Timeout);
                    try
                    {
                        // A new communication object is made on every pass, and exceptions are
                        // logged so the loop keeps running.
                        KESSCommunication.KESSCommunication DevI = new KESSCommunication.KESSCommunication();
                        DevI.KESSCertPresent();
                    }
                    catch (Exception ex) { Logger.Error("Errore TP: " + ex.Message, ex); }

                    // At a 500 ms sleep per pass, 60 ticks is about 30 seconds. Timeout is shared
                    // by both branches and never reset here, so once it passes 60 this check is
                    // never true again.
                    if (Timeout == 60)
                    {
                        CertPresent = false;
                        Logger.Debug("Timeout == 60");
                    }
                }
                else if (this.SeedKeyPresent)
                {
                    Timeout++;
                    Logger.Debug("Timeout: " + Timeout);
                    try
                    {
                        KESSCommunication.KESSCommunication DevI = new KESSCommunication.KESSCommunication();
                        DevI.KESSServerExchangeWait();
                    }
                    catch (Exception ex) { Logger.Error("Errore TP: " + ex.Message, ex); }

                    if (Timeout == 60)
                    {
                        SeedKeyPresent = false;
                        Logger.Debug("Timeout == 60");
                    }
                }
                // Paces the loop; StoppedThread is checked only once each 500 ms.
                Thread.Sleep(500);
            }
            Logger.Debug("Thread Stopped");
		}
    }
}

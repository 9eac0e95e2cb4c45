/*
 * Runs a polling loop on top of WakeUpThread's state. Every 500 ms, at most one KTAG loader call
 * is made, chosen in priority order: the certificate call while CertPresent is set, else the
 * server-exchange wait while SeedKeyPresent is set, else the wait-message call while
 * WaitMassageToSW is set. The first two modes count passes in the inherited Timeout and clear
 * their own flag when the count reaches 60. Exceptions from each call are logged and the loop
 * continues. The loop ends once StoppedThread becomes true.
 */
using System;

namespace KSuiteCommon.Devices.KTag
{
    public class LoaderWakeUpThread : WakeUpThread
    {
        public bool WaitMassageToSW = false;
        public uint WaitMessageToSW_Message = 0;

        /// <summary>
        /// Thread procedure.
        /// </summary>
        public override void DoWork()
        {
            // The base DoWork runs first, before the loop reads any of the inherited flags.
            base.DoWork();
            Logger.Debug("in Execute LoaderWakeUpThread");

            while (false == StoppedThread)
            {
                if (true == CertPresent)
                {
                    // Timeout is shared by the certificate and seed-key modes and is not reset in
                    // this method. Counting from 0, the flag clears after 60 passes, which is
                    // about 30 seconds of 500 ms sleeps.
                    Timeout++;
                    Logger.Debug("Timeout: " + Timeout);
                    try
                    {
                        KTAGCommunication.KTAGCommunication ma = new KTAGCommunication.KTAGCommunication();
                        ma.LOADERCertPresent();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Errore TP: " + ex.Message, ex);
                    }
                    // Only exact equality with 60 clears the flag.
                    if (60 == Timeout)
                    {
                        CertPresent = false;
                        Logger.Debug("Timeout == 60");
                    }
                }
                else if (true == SeedKeyPresent)
                {
                    Timeout++;
                    Logger.Debug("Timeout SK: " + Timeout);
                    try
                    {
                        KTAGCommunication.KTAGCommunication ma = new KTAGCommunication.KTAGCommunication();
                        ma.LOADERServerExchangeWait();
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Errore SK: " + ex.Message, ex);
                    }
                    if (60 == Timeout)
                    {
                        SeedKeyPresent = false;
                        Logger.Debug("Timeout == 60");
                    }
                }
                else if (true == WaitMassageToSW)
                {
                    // The value is passed by ref, so the call may change it. It is not read
                    // afterwards.
                    uint timeout = UInt32.MaxValue;
                    try
                    {
                        KTAGCommunication.KTAGCommunication ma = new KTAGCommunication.KTAGCommunication();

                        ma.LOADERWaitMessageToSW(ref timeout);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Errore MSW: " + ex.Message, ex);
                    }
                }
                // This pause sets the pace for every mode, including the case where no flag is
                // set.
                System.Threading.Thread.Sleep(500);
            }
            Logger.Debug("Thread Stopped");
        }
    }
}

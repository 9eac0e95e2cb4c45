/*
 * Background poller that, while the certificate flag is set, queries the remaining XCore time
 * every 3 seconds and turns the answer into a status code read through GetXCorePresent.
 */
using System;
using System.Threading;

namespace KSuiteCommon.Devices.Kess
{
    public class XCoreThread : WakeUpThread
    {
        private int isXCorePresent = 0;

        public int GetXCorePresent()
        {
            return isXCorePresent;
        }

        public override void DoWork()
        {
            base.DoWork();
            int res = 0;
            ulong result = 0;
            Logger.Debug("in Execute XCoreThread");
            while (!StoppedThread)
            {
                // Without the certificate flag the loop only sleeps and the last status stays.
                if (CertPresent)
                    try
                    {
                        XCORECommunication.XCORECommunication XCore = new XCORECommunication.XCORECommunication();
                        res = XCore.XCore_GetTimeRemaining(ref result);
                        // Codes: 1 when the query fails, 0 above 30 remaining, 2 from 1 to 30, 3
                        // at zero; for example, 12 remaining gives 2.
                        if (res == 0)
                        {
                            if (result > 30)
                                isXCorePresent = 0;
                            else if (result > 0)
                                isXCorePresent = 2;
                            else
                                isXCorePresent = 3;
                        }
                        else
                        {
                            isXCorePresent = 1;
                        }
                        Logger.Debug("isXCorePresent? " + isXCorePresent);
                    }
                    catch (Exception ex)
                    {
                        // A thrown error is logged, keeps the previous status, and polling
                        // continues.
                        Logger.Error("Errore TP: " + ex.Message, ex);
                    }
                // StoppedThread is checked only between sleeps, so RequestStop can block for about
                // 3 seconds.
                Thread.Sleep(3000);
            }
        }
    }
}

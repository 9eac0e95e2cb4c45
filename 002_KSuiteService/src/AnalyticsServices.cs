/*
 * Keeps one analytics session per instance and forwards session and device-action calls to the
 * analytics SOAP proxy held in Wbs. StartSession stores the server-issued ID, RecordDeviceAction
 * and EndSession send it back, and Initialize lets a caller adopt an ID obtained elsewhere. Before
 * acting, each of those three calls asks KSuiteLauncherServices whether the internet is reachable;
 * when it is not, the call does nothing and the stored ID stays as it was.
 */
using System.Net;
using KSuiteService.Analytics;
using System;

namespace KSuiteService
{
    public class AnalyticsServices : IDisposable
    {
        /// <summary>
        /// Null means no session is open. Only StartSession and Initialize set it; EndSession clears it.
        /// </summary>
        private long? m_sessionID;
        /// <summary>
        /// Anything less than this would often see timeout on updates
        /// </summary>
        private const int SRV_TIMEOUT_ms = 60000;
        private analytics Wbs = new analytics();
        private HttpWebRequest m_webRequest;
        private bool disposed = false;

        public AnalyticsServices()
        {
            Wbs.Timeout = SRV_TIMEOUT_ms;

            // Builds a Uri from the proxy's configured URL, so an empty or malformed setting fails
            // here; the request is prepared with the same 60-second timeout as the proxy.
            Uri uri = new Uri(Wbs.Url);
            KSuiteServiceWebRequest oKsuiteRequest = new KSuiteServiceWebRequest();
            oKsuiteRequest.KSuiteWebRequest(uri, ref m_webRequest, SRV_TIMEOUT_ms);
        }

        ~AnalyticsServices()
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
                    Wbs.Dispose();
                }
            }
            disposed = true;
        }

        public void StartSession(string i_operatingSystemName, int i_screenWidth, int i_screenHeight, int i_KSuiteWidth, int i_KSuiteHeight, string i_KSuiteVersion)
        {
            // The open-session check runs before the connectivity check, so a second start throws
            // even offline, while an offline first start leaves the ID null without error.
            if (m_sessionID != null)
            {
                throw new AnalyticsException("A session is already open.");
            }
            KSuiteLauncherServices oKsuiteService = new KSuiteLauncherServices();
            if (oKsuiteService.InternetAvailable())
            {
                m_sessionID = Wbs.StartSession(i_operatingSystemName, i_screenWidth, i_screenHeight, i_KSuiteWidth, i_KSuiteHeight, i_KSuiteVersion);
            }
        }

        public void EndSession()
        {
            KSuiteLauncherServices oKsuiteService = new KSuiteLauncherServices();
            if (oKsuiteService.InternetAvailable())
            {
                // Here connectivity is checked first: offline, no exception is thrown and the
                // session stays open locally.
                if (m_sessionID == null)
                {
                    throw new AnalyticsException("There is no open session.");
                }
                Wbs.EndSession((long)m_sessionID);
                m_sessionID = null;
            }
        }

        public void RecordDeviceAction(string i_deviceSerialNumber, string i_actionDescription, int? i_pluginID = null, bool i_async = true)
        {
            KSuiteLauncherServices oKsuiteService = new KSuiteLauncherServices();
            if (oKsuiteService.InternetAvailable())
            {
                if (m_sessionID == null)
                {
                    throw new AnalyticsException("There is no open session.");
                }
                // The asynchronous path returns at once; its result or error is raised only
                // through the proxy's RecordDeviceActionCompleted event, which this class does not
                // subscribe to.
                if (i_async)
                {
                    Wbs.RecordDeviceActionAsync((long)m_sessionID, i_deviceSerialNumber, i_actionDescription, i_pluginID);
                }
                else
                {
                    Wbs.RecordDeviceAction((long)m_sessionID, i_deviceSerialNumber, i_actionDescription, i_pluginID);
                }
            }
        }
        public void Initialize(long i_sessionID)
        {
            // Overwrites any current ID without checking, so it can replace an open session.
            m_sessionID = i_sessionID;
        }

        public long Dump
        {
            get
            {
                // Reports 0 when no session is open.
                if (m_sessionID == null)
                    return 0;
                return (long)m_sessionID;
            }
        }
    }
}

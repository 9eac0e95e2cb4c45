using System;
using System.Configuration;

namespace KSuite.Tests
{
    /// <summary>
    /// Points one of KSuiteService's URL settings elsewhere until disposed.
    /// </summary>
    internal sealed class ServiceSettings : IDisposable
    {
        private readonly ApplicationSettingsBase m_settings;
        private readonly string m_name;
        private readonly object m_old;

        /// <summary>
        /// Saves the current value before writing the new one, so Dispose can put it back.
        /// </summary>
        private ServiceSettings(string i_name, string i_value)
        {
            // Settings.Default is reached through reflection on the service assembly, so the
            // override changes the instance the services read from.
            Type type = typeof(KSuiteService.KSuiteKtagServices).Assembly.GetType("KSuiteService.Properties.Settings");
            m_settings = (ApplicationSettingsBase)type.GetProperty("Default").GetValue(null);
            m_name = i_name;
            m_old = m_settings[i_name];
            m_settings[i_name] = i_value;
        }

        public static IDisposable Override(string i_name, string i_value)
        {
            return new ServiceSettings(i_name, i_value);
        }

        public void Dispose()
        {
            // Only memory changes, because Save is never called. Nested overrides restore in
            // reverse order, each its own value.
            m_settings[m_name] = m_old;
        }
    }
}

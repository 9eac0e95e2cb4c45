/*
 * Routes window messages of a hidden control to registered plugins, and offers program-wide window
 * helpers. Each message goes to every plugin in the order added, then to default handling. Adding
 * a plugin sets its Owner, then calls OnAdd, then OnCreateWindow with the window handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace KSuiteCommon
{
    /// <summary>
    /// Hidden window on the GUI thread whose messages are handed to the added plugins.
    /// </summary>
    public class BackgroundMessagePump : Component
    {
        private class PumpWindow : Control
        {
            private readonly BackgroundMessagePump m_owner;

            public PumpWindow(BackgroundMessagePump i_owner)
            {
                m_owner = i_owner;
                // The handle exists from construction, so AddPlugin can pass it at once.
                CreateHandle();
            }

            protected override void WndProc(ref Message m)
            {
                // The copy lets a plugin add plugins during OnMessage, and a change to the ref
                // message reaches later plugins and base.
                foreach (IBackgroundMessagePumpPlugin plugin in m_owner.m_plugins.ToList())
                    plugin.OnMessage(ref m);
                base.WndProc(ref m);
            }
        }

        private readonly List<IBackgroundMessagePumpPlugin> m_plugins = new List<IBackgroundMessagePumpPlugin>();
        private readonly PumpWindow m_window;

        public BackgroundMessagePump()
        {
            m_window = new PumpWindow(this);
        }

        public void AddPlugin(IBackgroundMessagePumpPlugin i_plugin)
        {
            i_plugin.Owner = this;
            m_plugins.Add(i_plugin);
            i_plugin.OnAdd();
            i_plugin.OnCreateWindow(m_window.Handle);
        }

        /// <summary>
        /// Asks the program to close all its windows and end.
        /// </summary>
        public void RequestProgramExit()
        {
            Application.Exit();
        }

        /// <summary>
        /// Brings the program's windows to the front and keeps them there for the given time.
        /// </summary>
        public void BringWindowsToFront(int i_milliseconds)
        {
            // Forms already TopMost are skipped, so the timer resets only the forms this call
            // raised.
            List<Form> forms = Application.OpenForms.Cast<Form>().Where(x => !x.TopMost).ToList();
            foreach (Form form in forms)
            {
                form.TopMost = true;
                form.BringToFront();
            }
            // A value of zero or less becomes 1 ms, because a Timer interval must be positive.
            Timer timer = new Timer() { Interval = Math.Max(1, i_milliseconds) };
            timer.Tick += (sender, e) =>
            {
                // Disposing the timer on its first tick makes it fire only once, and forms closed
                // meanwhile are skipped.
                timer.Dispose();
                foreach (Form form in forms.Where(x => !x.IsDisposed))
                    form.TopMost = false;
            };
            timer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_window.Dispose();
            base.Dispose(disposing);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using KSuiteCommon;
using KSuiteCommon.Devices;
using KSuiteGlobals;
using KSuiteService;
using Xunit;

namespace KSuite.Tests
{
    /// <summary>
    /// The localizer a caller hands to a form: "[ID]" for each text; message boxes are recorded,
    /// never shown.
    /// </summary>
    internal class WindowTestLocalizer : ILocalizer
    {
        /// <summary>
        /// Message IDs in the order they were raised. Tests compare the whole list, so an extra
        /// message fails them.
        /// </summary>
        public readonly List<string> Messages = new List<string>();

        public event EventHandler CultureChanged;

        /// <summary>
        /// A null ID gives "" rather than "[]".
        /// </summary>
        public string GetString(string i_stringID, params object[] i_parameters) { return i_stringID == null ? "" : "[" + i_stringID + "]"; }
        public DialogResult WaitMessage(string IDS) { Messages.Add(IDS); return DialogResult.OK; }
        public DialogResult WarningMessage(string IDS) { Messages.Add(IDS); return DialogResult.OK; }
        public DialogResult ErrorMessage(string IDS) { Messages.Add(IDS); return DialogResult.OK; }
        /// <summary>
        /// Questions answer Yes and the rest answer OK, so any confirmation a form asks for goes
        /// ahead.
        /// </summary>
        public DialogResult QuestionMessage(string IDS) { Messages.Add(IDS); return DialogResult.Yes; }
    }

    /// <summary>
    /// The program's globals with LOC over the tests' own resource set (Properties/TestResources).
    /// </summary>
    internal class WindowTestGlobals : KSuiteStaticGlobals
    {
        /// <summary>
        /// LOC reads the tests' own resources, which is where the asserted texts ("Titolo",
        /// "Aiuto", "Title", "Help") come from.
        /// </summary>
        protected override Translate CreateLOCObject()
        {
            return new Translate("KSuite.Tests", "Properties", "TestResources");
        }
    }

    /// <summary>
    /// A caller's status monitor: a skip offer waits until the splash screen answers it.
    /// </summary>
    internal class SplashStatusMonitor : IStatusMonitor
    {
        public bool IsWaiting { get; set; }
        public bool ShouldSkipFWUpdate { get; set; }
        public event ProgressUpdateEventHandler ProgressUpdate;
        public event ActivateSkipFWUpdatesEventHandler ActivateSkipFWUpdates;

        /// <summary>
        /// Plain messages are dropped. Only progress and the skip offer reach the splash.
        /// </summary>
        public void SignalMessage(string i_message, bool i_mustBeLocalized = true, params object[] i_params) { }
        public void SignalWarningMessage(string i_message, bool i_mustBeLocalized = true, params object[] i_params) { }
        public void SignalErrorMessage(string i_message, bool i_mustBeLocalized = true, params object[] i_params) { }
        public void SignalProgressUpdate(string i_message, double i_progressPercentage, bool i_mustBeLocalized = true, params object[] i_params)
        {
            if (ProgressUpdate != null)
                ProgressUpdate(this, new ProgressUpdateEventArgs(i_message, i_progressPercentage));
        }
        /// <summary>
        /// IsWaiting is set before the event is raised. A handler that answers at once through
        /// StopWaitingFWUpdateSkip therefore leaves it false. In the other order, the answer would
        /// be overwritten and the caller's wait loop would run to its limit.
        /// </summary>
        public void WaitForFWUpdateSkip()
        {
            IsWaiting = true;
            if (ActivateSkipFWUpdates != null)
                ActivateSkipFWUpdates(this, EventArgs.Empty);
        }
        public void StopWaitingFWUpdateSkip(bool doSkip)
        {
            // The answer is stored before IsWaiting is cleared. A caller that stops polling on
            // IsWaiting == false then finds the answer already in place.
            ShouldSkipFWUpdate = doSkip;
            IsWaiting = false;
        }
        public void Debug(string i_message) { }
    }

    internal class TestButtonForm : BaseButtonForm
    {
        /// <summary>
        /// The title ID here is what the base-window test expects back as "[IDS_TEST_TITLE]".
        /// </summary>
        public TestButtonForm() : base("S_Logo.bin", "IDS_TEST_TITLE", "S_Logo_Settings.bin") { }

        public string Title { get { return FormTitleLabel.Text; } }
        public Control.ControlCollection Grid { get { return ButtonsContainer.Controls; } }
        public bool BackVisible { get { return AnnullaButtonPanel.Visible; } }

        public void Add(BaseButton i_button) { AddButton(i_button); }
        public void Clear() { ClearButtons(); }
        /// <summary>
        /// Setting CanBeCancelled alone does not touch the form. ApplyCanBeCancelled updates the
        /// back panel and the control box.
        /// </summary>
        public void SetCancellable(bool i_value) { CanBeCancelled = i_value; ApplyCanBeCancelled(); }
        /// <summary>
        /// Calls OnKeyDown directly, so the key is handled without the form having focus.
        /// </summary>
        public void Press(Keys i_key) { OnKeyDown(new KeyEventArgs(i_key)); }
    }

    internal class TestSelectionForm : BaseSelectionForm
    {
        private readonly IDeviceRegister m_register;
        public bool SplashOpenWhileLoading;
        public int Searches;

        public TestSelectionForm(IDeviceRegister i_register) { m_register = i_register; }

        protected override IDeviceRegister DeviceRegister { get { return m_register; } }
        public int Tab { get { return SelectedTab; } }
        public bool KessTabEnabled { get { return KessButtonPanel.Enabled; } }
        public bool LoaderTabEnabled { get { return LoaderButtonPanel.Enabled; } }

        public void Type(string i_text) { SearchBox.Text = i_text; }
        public void ClickKessTab() { KessButton_Click(KessButtonPanel, EventArgs.Empty); }

        /// <summary>
        /// Records instead of loading. The test needs to know whether the splash was open while
        /// data loads.
        /// </summary>
        protected override void LoadData()
        {
            SplashOpenWhileLoading = Application.OpenForms.OfType<SplashScreen>().Any();
        }

        /// <summary>
        /// Counts the searches that actually run, to check that typing is debounced.
        /// </summary>
        protected override void SearchText()
        {
            Searches++;
            base.SearchText();
        }
    }

    internal class TestUserDataForm : UserDataForm
    {
        public TestUserDataForm() : base("S_Logo.bin", "IDS_TEST_TITLE", "S_Logo_Settings.bin", "K00012345", KSuiteStaticGlobals.DataDir, KSuiteStaticGlobals.SystemDatabase) { }
    }

    internal static class WindowTestSupport
    {
        /// <summary>
        /// Pumps the message queue until the condition holds or the time runs out.
        /// </summary>
        public static void Pump(Func<bool> i_done, int i_milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(i_milliseconds);
            // The condition is checked before each pump, so one that already holds returns at
            // once. A timeout returns silently, and callers assert afterwards. The 20 ms sleep
            // keeps the loop from spinning.
            while (!i_done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static void Show(Form i_form)
        {
            i_form.Show();
            // Lets Load and the first layout run before the test reads sizes or texts.
            Application.DoEvents();
        }

        public static T Find<T>(Control i_parent, string i_name) where T : Control
        {
            // The search is recursive. Single throws when the name is missing or appears twice
            // anywhere under the parent.
            return (T)i_parent.Controls.Find(i_name, true).Single();
        }

        /// <summary>
        /// Fonts as a program loads them at start, from the working folder.
        /// </summary>
        public static string NewWorkingFolderWithFont()
        {
            // The working folder is switched first, because the font is loaded from it.
            string folder = TestFolders.NewWorkingFolder();
            KSuiteStaticGlobals.LoadCustomFont();
            return folder;
        }
    }

    public class TranslationTests
    {
        [Fact]
        public void SetLanguageTranslatesTheTitleAndButtonsOfOpenForms()
        {
            TestFolders.NewWorkingFolder();
            KSuiteStaticGlobals globals = new WindowTestGlobals();
            // The UI culture is restored in finally, so a failed assert cannot leave the language
            // switch on this thread for later tests.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                using (TestButtonForm form = new TestButtonForm())
                {
                    BaseButton button = new BaseButton { TextID = "IDS_TEST_BUTTON" };
                    form.Localizer = globals.LOC;
                    form.Add(button);
                    WindowTestSupport.Show(form);

                    // An already open form and its button follow the switch without being rebuilt.
                    globals.SetLanguage(KSuiteStaticGlobals.LANG_ID_IT);
                    Assert.Equal("Titolo", form.Title);
                    Assert.Equal("Aiuto", button.Text);

                    globals.SetLanguage(KSuiteStaticGlobals.LANG_ID_EN);
                    Assert.Equal("Title", form.Title);
                    Assert.Equal("Help", button.Text);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void TranslateGivesEmptyForNoIdTheIdWhenUnknownAndTheNeutralTextWhenTheLanguageLacksIt()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Translate loc = new Translate("KSuite.Tests", "Properties", "TestResources");
                loc.SetLanguage(KSuiteStaticGlobals.LANG_ID_IT);

                // Null gives "". An unknown ID comes back unchanged. IDS_TEST_COUNT, missing from
                // the Italian set, falls back to the neutral text with {0} filled as 3.
                Assert.Equal("", loc.GetString(null));
                Assert.Equal("IDS_NOT_THERE", loc.GetString("IDS_NOT_THERE"));
                Assert.Equal("3 files", loc.GetString("IDS_TEST_COUNT", 3));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }
    }

    public class UserDataFormTests
    {
        [Fact]
        public void UserFormIsFilledAndReadBackWithTheLanguageCode()
        {
            WindowTestSupport.NewWorkingFolderWithFont();
            string languageId = KSuiteStaticGlobals.LanguageId;
            // LanguageId is static and shared by every test, so it is put back in finally.
            KSuiteStaticGlobals.LanguageId = KSuiteStaticGlobals.LANG_ID_IT;
            s_DATA data = new s_DATA
            {
                FirstName = "Mario", LastName = "Rossi", Name = "Officina Rossi", Nation = "Italy", Provincia = "PI",
                CAP = "56100", City = "Pisa", Address1 = "Via Roma 1", Phone = "050 1", CellPhone = "333 1",
                Email = "mario@example.com", Email2 = "rossi@example.com", Website = "www.example.com",
                Address2 = "lost", Fax = "lost"
            };

            try
            {
                using (TestUserDataForm form = new TestUserDataForm { Localizer = new WindowTestLocalizer() })
                {
                    WindowTestSupport.Show(form);
                    form.FillUserData = data;
                    s_DATA read = form.FillUserData;

                    Assert.Equal(
                        new[] { data.FirstName, data.LastName, data.Name, data.Nation, data.Provincia, data.CAP, data.City, data.Address1, data.Phone, data.CellPhone, data.Email, data.Email2, data.Website },
                        new[] { read.FirstName, read.LastName, read.Name, read.Nation, read.Provincia, read.CAP, read.City, read.Address1, read.Phone, read.CellPhone, read.Email, read.Email2, read.Website });
                    Assert.Equal("", read.Address2);
                    Assert.Equal("", read.Fax);
                    // The Italian language ID is stored as the code "ITA".
                    Assert.Equal("ITA", read.Language);

                    // A language ID with no known code reads back as a null Language.
                    KSuiteStaticGlobals.LanguageId = "xx-XX";
                    Assert.Null(form.FillUserData.Language);

                    // The privacy checkbox and its text share the last row, side by side.
                    Control check = WindowTestSupport.Find<CheckBox>(form, "chkPrivacy");
                    Control privacy = WindowTestSupport.Find<FlowLayoutPanel>(form, "pnlRegPrivacy");
                    Assert.Equal(check.Top, privacy.Top);
                    Assert.True(check.Right <= privacy.Left);
                }
            }
            finally
            {
                KSuiteStaticGlobals.LanguageId = languageId;
            }
        }

        [Fact]
        public void TestFileRefusesExecutablesAndWarnsAboutFilesOver2MiB()
        {
            WindowTestSupport.NewWorkingFolderWithFont();
            string folder = TestFolders.NewTemp();
            string logo = Path.Combine(folder, "logo.png");
            string program = Path.Combine(folder, "logo.exe");
            string limit = Path.Combine(folder, "limit.png");
            string over = Path.Combine(folder, "over.png");
            File.WriteAllBytes(logo, new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            File.WriteAllBytes(program, new byte[] { 0x4D, 0x5A, 0x90, 0x00 });
            // 2 * 1024 * 1024 = 2,097,152 bytes is exactly the limit and passes. One byte more is
            // refused with IDS_LOGO_IMAGE_TOO_BIG.
            File.WriteAllBytes(limit, new byte[2 * 1024 * 1024]);
            File.WriteAllBytes(over, new byte[2 * 1024 * 1024 + 1]);
            WindowTestLocalizer localizer = new WindowTestLocalizer();

            using (TestUserDataForm form = new TestUserDataForm { Localizer = localizer })
            {
                Assert.True(form.TestFile(logo));
                Assert.False(form.TestFile(program));
                Assert.True(form.TestFile(limit));
                // The .exe is refused without any message, so the list is still empty here.
                Assert.Empty(localizer.Messages);

                Assert.False(form.TestFile(over));
                Assert.Equal(new[] { "IDS_LOGO_IMAGE_TOO_BIG" }, localizer.Messages);
            }
        }
    }

    public class BaseWindowTests
    {
        [Fact]
        public void ButtonFormAddsLocalizedButtonsOutOfTabOrderAndClearsThem()
        {
            WindowTestSupport.NewWorkingFolderWithFont();
            using (TestButtonForm form = new TestButtonForm { Localizer = new WindowTestLocalizer() })
            {
                WindowTestSupport.Show(form);
                BaseButton first = new BaseButton { TextID = "IDS_FIRST" };
                BaseButton second = new BaseButton { TextID = "IDS_SECOND" };
                form.Add(first);
                form.Add(second);
                // Lets the added buttons lay out in the grid before their order is checked.
                Application.DoEvents();

                Assert.Equal(new Control[] { first, second }, form.Grid.Cast<Control>());
                Assert.Equal("[IDS_FIRST]", first.Text);
                Assert.Equal("[IDS_TEST_TITLE]", form.Title);
                // Only the second button is checked for TabStop here.
                Assert.False(second.TabStop);

                form.Clear();
                Assert.Empty(form.Grid);
            }
        }

        [Fact]
        public void EscClosesAFormOnlyWhileItCanBeCancelled()
        {
            WindowTestSupport.NewWorkingFolderWithFont();
            using (TestButtonForm form = new TestButtonForm())
            {
                WindowTestSupport.Show(form);

                form.SetCancellable(false);
                // While the form cannot be cancelled, Esc leaves it open, and both the back panel
                // and the control box are hidden.
                form.Press(Keys.Escape);
                Application.DoEvents();
                Assert.True(form.Visible);
                Assert.False(form.BackVisible);
                Assert.False(form.ControlBox);

                form.SetCancellable(true);
                form.Press(Keys.Escape);
                Application.DoEvents();
                // Once cancellable, Esc closes the form and disposes it. The using block's Dispose
                // afterwards finds it already disposed.
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void SelectionFormLoadsBehindTheSplashOpensOnThePluggedToolsTabAndSearchesOnceTypingStops()
        {
            // "ktag" gives a manager that has found that tool, so the form opens on TAB_KTAG.
            DeviceManager manager = DeviceTestSupport.Found("ktag", new RecordingStatusMonitor());
            KSuiteStaticGlobals.LoadCustomFont();
            try
            {
                using (TestSelectionForm form = new TestSelectionForm(manager) { Localizer = new WindowTestGlobals().LOC })
                {
                    WindowTestSupport.Show(form);
                    // Loading happened while the splash was open, and the splash is closed by the
                    // time Show returns.
                    Assert.True(form.SplashOpenWhileLoading);
                    Assert.Empty(Application.OpenForms.OfType<SplashScreen>());
                    Assert.Equal(BaseSelectionForm.TAB_KTAG, form.Tab);

                    form.Type("B");
                    form.Type("BM");
                    // Two quick edits start no search yet.
                    Assert.Equal(0, form.Searches);
                    // 5000 ms is only a ceiling for the first search. The extra 800 ms then checks
                    // that no second search follows the two edits.
                    WindowTestSupport.Pump(() => form.Searches > 0, 5000);
                    WindowTestSupport.Pump(() => false, 800);
                    Assert.Equal(1, form.Searches);
                }
            }
            finally
            {
                // Terminate runs in finally, so the manager stops even when an assert fails.
                manager.Terminate();
            }
        }

        [Fact]
        public void WithNoToolPluggedTheSelectionFormOpensOnTheSuiteTabAndATabClickSwitches()
        {
            DeviceManager manager = DeviceTestSupport.Found("none", new RecordingStatusMonitor());
            KSuiteStaticGlobals.LoadCustomFont();
            try
            {
                using (TestSelectionForm form = new TestSelectionForm(manager) { Localizer = new WindowTestGlobals().LOC })
                {
                    WindowTestSupport.Show(form);
                    Assert.Equal(BaseSelectionForm.TAB_KSUITE, form.Tab);

                    form.ClickKessTab();
                    Assert.Equal(BaseSelectionForm.TAB_KESS, form.Tab);
                    // The selected Kess tab's button is disabled while the loader tab stays
                    // clickable.
                    Assert.False(form.KessTabEnabled);
                    Assert.True(form.LoaderTabEnabled);
                }
            }
            finally
            {
                manager.Terminate();
            }
        }

        [Fact]
        public void SplashShowsItsThemeAndTheDeviceStatusAndAnswersTheSkipOfferWhenTheCountdownEnds()
        {
            string folder = WindowTestSupport.NewWorkingFolderWithFont();
            using (Bitmap image = new Bitmap(300, 120))
                image.Save(Path.Combine(folder, "Res", "img", KSuiteStaticGlobals.IMG_SPLASH_KTAG), ImageFormat.Gif);
            // Starts as true, so reading false at the end proves the splash answered "don't skip"
            // when its countdown ran out.
            SplashStatusMonitor monitor = new SplashStatusMonitor { ShouldSkipFWUpdate = true };
            DeviceManager manager = new DeviceManager(folder, KSuiteStaticGlobals.UpdateDir, monitor);
            SplashScreen splash = null;
            int width = 0;
            string label = null, skipText = null;
            TimeSpan waited = TimeSpan.Zero;

            LongOperationHelper helper = new LongOperationHelper(h =>
            {
                splash = (SplashScreen)h.SplashScreenWindow;
                width = splash.Width;
                manager.StatusMonitor.SignalProgressUpdate("IDS_SEARCH_FW_UPDATES", 0);
                // The label holds the ID as signalled, not the localized text.
                label = splash.label;

                // What DeviceManager does before a firmware update that can be skipped.
                DateTime start = DateTime.Now;
                manager.StatusMonitor.WaitForFWUpdateSkip();
                skipText = WindowTestSupport.Find<Label>(splash, "SkipUpdateLabel").Text;
                // The 20-second cap turns a splash that never answers into a failed InRange check
                // instead of a hang. The loop only sleeps, so the countdown must run on another
                // thread.
                while (manager.StatusMonitor.IsWaiting && DateTime.Now - start < TimeSpan.FromSeconds(20))
                    Thread.Sleep(100);
                waited = DateTime.Now - start;
                return null;
            }, SplashScreen.Theme.KTagLoading);
            // The localizer and the connection are set before Start, so the first signal and the
            // skip text reach the splash.
            helper.m_localizer = new WindowTestLocalizer();
            helper.ConnectSplashScreenToDeviceManagerStatus(manager);
            helper.Start();

            Assert.Equal(300, width);
            Assert.Equal("IDS_SEARCH_FW_UPDATES", label);
            Assert.Equal("[IDS_SKIP_UPDATE]", skipText);
            Assert.False(monitor.IsWaiting);
            Assert.False(monitor.ShouldSkipFWUpdate);
            // The countdown answered between 5 and 15 seconds after the offer.
            Assert.InRange(waited.TotalSeconds, 5, 15);
            // Start returns only after the splash has closed.
            Assert.True(splash.IsDisposed);
        }
    }

    public class ControlTests
    {
        private class UrlListView : ListView
        {
            public void MouseAt(int x, int y, bool up)
            {
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
                if (up) OnMouseUp(e); else OnMouseMove(e);
            }
        }

        private class LinkTag
        {
            /// <summary>
            /// Counts ToString calls. Zero shows the tag of a row without the link cell was never
            /// read as a link.
            /// </summary>
            public int Reads;
            public override string ToString() { Reads++; return "no link"; }
        }

        private class ClickedListView : CustomListView
        {
            public void LeftButtonDownAt(Point i_point)
            {
                // The point is packed with y in the high 16 bits and x in the low, e.g. (195, 95)
                // gives 0x005F00C3.
                Message m = Message.Create(Handle, 0x201, IntPtr.Zero, (IntPtr)((i_point.Y << 16) | i_point.X));
                WndProc(ref m);
            }
        }

        [Fact]
        public void ControlsBehaveOnAnOpenForm()
        {
            WindowTestSupport.NewWorkingFolderWithFont();
            using (Form form = new Form { Size = new Size(1000, 700) })
            {
                DockPanel dock = new DockPanel { Dock = DockStyle.Left };
                FilterButton filter = new FilterButton { Location = new Point(320, 0) };
                DropDownCheckedList dropDown = new DropDownCheckedList { Location = new Point(320, 40), Size = new Size(200, 150) };
                // Pixel (2, 2) lies in the first 20-pixel item. Once that item is selected, the
                // pixel must be CornflowerBlue even though the back color is transparent.
                PopupListBox popup = new PopupListBox { Location = new Point(540, 40), Size = new Size(150, 100), BackColor = Color.Transparent, ItemHeight = 20 };
                // With Value 51 on a 200-pixel bar, x = 10 falls in the filled part and x = 150
                // beyond it.
                AlienProgressBar progress = new AlienProgressBar { Location = new Point(320, 200), Size = new Size(200, 20), Value = 51 };
                UrlListView list = new UrlListView { Location = new Point(320, 240), Size = new Size(400, 150), View = View.Details, ListViewItemSorter = new ListViewItemComparer() };
                ClickedListView customList = new ClickedListView { Location = new Point(320, 400), Size = new Size(200, 100) };
                KSuiteCustomListBox customBox = new KSuiteCustomListBox { Location = new Point(540, 400), Size = new Size(150, 100) };
                popup.Items.AddRange(new object[] { "Kess", "KTag" });
                list.Columns.Add("Name", 100);
                list.Columns.Add(new KSuiteCommon.Controls.Decorators.ClickableURLColumnHeader("Store", 150, HorizontalAlignment.Left, list));
                // Rows are added as b, a, c, so the sorter has to reorder them to a, b, c. The tag
                // holds the address the link column uses.
                list.Items.Add(new ListViewItem(new[] { "b", "www" }) { Tag = "http://127.0.0.1/b" });
                list.Items.Add(new ListViewItem(new[] { "a", "www" }) { Tag = "http://127.0.0.1/a" });
                LinkTag link = new LinkTag();
                list.Items.Add(new ListViewItem("c") { Tag = link });
                customList.Items.Add("item");
                customBox.Items.Add("item");
                form.Controls.AddRange(new Control[] { dock, filter, dropDown, popup, progress, list, customList, customBox });
                List<string> filters = new List<string>();
                filter.FilterChange += (s, e) => filters.Add(e.Filter);
                WindowTestSupport.Show(form);

                dock.ShowControlArea = false;
                // A hidden control area leaves a 20-pixel strip holding only the show button.
                Assert.Equal(20, dock.Width);
                Assert.False(dock.ControlsContainer.Visible);
                dock.ButtonShow.PerformClick();
                Assert.Equal(dock.MaximumWidth, dock.Width);
                Assert.True(dock.ControlsContainer.Visible);

                filter.FilterString = "BMW";
                Assert.True(filter.Remove.Visible);
                filter.Remove.PerformClick();
                // Remove raises the change once more with "" and hides itself.
                Assert.Equal(new[] { "BMW", "" }, filters);
                Assert.False(filter.Remove.Visible);

                CheckedListBox checkedList = WindowTestSupport.Find<CheckedListBox>(dropDown, "CheckedItemList");
                dropDown.DropDown = true;
                Assert.True(checkedList.Visible);
                dropDown.DropDown = false;
                Assert.False(checkedList.Visible);
                Assert.True(WindowTestSupport.Find<InteractiveButton>(dropDown, "DropDownButton").Visible);

                popup.SelectedIndex = 0;
                using (Bitmap bitmap = new Bitmap(popup.Width, popup.Height))
                {
                    popup.DrawToBitmap(bitmap, new Rectangle(Point.Empty, popup.Size));
                    Assert.Equal(Color.CornflowerBlue.ToArgb(), bitmap.GetPixel(2, 2).ToArgb());
                }

                using (Bitmap bitmap = new Bitmap(progress.Width, progress.Height))
                {
                    progress.DrawToBitmap(bitmap, new Rectangle(Point.Empty, progress.Size));
                    Assert.Equal(Color.FromArgb(222, 212, 0).ToArgb(), bitmap.GetPixel(10, 10).ToArgb());
                    Assert.NotEqual(Color.FromArgb(222, 212, 0).ToArgb(), bitmap.GetPixel(150, 10).ToArgb());
                }

                Assert.Equal(new[] { "a", "b", "c" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Rectangle row = list.Items[0].Bounds;
                // The Store column spans x 100 to 250. x = 150 shows the hand over a link, and x =
                // 50, in the Name column, shows the default cursor.
                list.MouseAt(150, row.Top + 3, false);
                Assert.Equal(Cursors.Hand, list.Cursor);
                list.MouseAt(50, row.Top + 3, false);
                Assert.Equal(Cursors.Default, list.Cursor);
                // A row without the link cell, and a click beside the link column, open nothing.
                Rectangle shortRow = list.Items[2].Bounds;
                list.MouseAt(50, shortRow.Top + 3, false);
                Assert.Equal(Cursors.Default, list.Cursor);
                list.MouseAt(50, shortRow.Top + 3, true);
                Assert.Equal(0, link.Reads);

                // A click beside the items does not reach the list; one on an item does.
                int mouseDowns = 0;
                customList.MouseDown += (s, e) => mouseDowns++;
                // Near the bottom-right corner, below the only item.
                customList.LeftButtonDownAt(new Point(customList.Width - 5, customList.Height - 5));
                Assert.Equal(0, mouseDowns);
                Rectangle itemBounds = customList.Items[0].Bounds;
                customList.LeftButtonDownAt(new Point(itemBounds.X + itemBounds.Width / 2, itemBounds.Y + itemBounds.Height / 2));
                Assert.Equal(1, mouseDowns);
            }
        }

        [Fact]
        public void FilterChangesOnlyOnANewValueAndRowsCompareByTheirJoinedText()
        {
            using (Form form = new Form())
            {
                FilterButton filter = new FilterButton();
                form.Controls.Add(filter);
                List<string> filters = new List<string>();
                filter.FilterChange += (s, e) => filters.Add(e.Filter);
                WindowTestSupport.Show(form);

                filter.FilterString = "Audi";
                // Repeating "Audi" raises nothing. "" and null each raise, so null counts as a new
                // value after "".
                filter.FilterString = "Audi";
                filter.FilterString = "";
                filter.FilterString = null;
                Assert.Equal(new[] { "Audi", "", null }, filters);
                Assert.False(filter.Remove.Visible);

                // Rows compare by their subitem texts joined, e.g. "ab" + "c" and "a" + "bc" both
                // give "abc". "ab" then sorts before "b".
                Assert.Equal(0, new ListViewItemComparer().Compare(new ListViewItem(new[] { "ab", "c" }), new ListViewItem(new[] { "a", "bc" })));
                Assert.True(new ListViewItemComparer().Compare(new ListViewItem(new[] { "a", "b" }), new ListViewItem("b")) < 0);
            }
        }
    }

    public class LongOperationTests
    {
        [Fact]
        public void LongOperationReturnsItsOutputWhileTheSplashShowsThenClosesIt()
        {
            WindowTestSupport.NewWorkingFolderWithFont();
            bool splashShown = false;
            LongOperationHelper helper = new LongOperationHelper(h =>
            {
                h.SetProgressPercentage(50, "IDS_HALF");
                splashShown = Application.OpenForms.OfType<SplashScreen>().Any();
                return 42;
            });

            helper.Start();

            Assert.Equal(42, helper.OperationOutput);
            Assert.True(splashShown);
            Assert.Empty(Application.OpenForms.OfType<SplashScreen>());
        }

        [Fact]
        public void AFailedOperationStillClosesTheSplash()
        {
            WindowTestSupport.NewWorkingFolderWithFont();
            LongOperationHelper helper = new LongOperationHelper(h => { throw new InvalidOperationException("failed"); });

            // The error is raised on the UI thread; where it goes depends on the runtime.
            helper.Start();
            // The splash is closed even though the operation threw.
            Assert.Empty(Application.OpenForms.OfType<SplashScreen>());
        }

        [Fact]
        public void WaitingForAllHelpersLetsAnotherHelperStartAndEndMeanwhile()
        {
            WindowTestSupport.NewWorkingFolderWithFont();
            Exception waitError = null;
            bool otherDone = false;
            LongOperationHelper helper = new LongOperationHelper(h =>
            {
                Control splash = (Control)h.SplashScreenWindow;
                // Both calls are queued on the splash's thread while the operation sleeps. The
                // wait must return while a second helper starts and finishes there, instead of
                // blocking or throwing.
                splash.BeginInvoke((Action)(() =>
                {
                    try { LongOperationHelper.WaitForAllActiveHelpers(); }
                    catch (Exception e) { waitError = e; }
                }));
                splash.BeginInvoke((Action)(() => { new LongOperationHelper(h2 => null).Start(); otherDone = true; }));
                Thread.Sleep(500);
                return null;
            });

            helper.Start();

            Assert.True(otherDone);
            Assert.Null(waitError);
        }

        [Fact]
        public void StartWithoutAnOperationOpensNoSplashAndProgressOutside0To100IsRefused()
        {
            WindowTestSupport.NewWorkingFolderWithFont();
            // A null operation makes Start throw before any splash is created.
            LongOperationHelper helper = new LongOperationHelper(null);

            Assert.Throws<ArgumentException>(() => helper.Start());
            Assert.Null(helper.SplashScreenWindow);
            // Progress must stay within 0 to 100. Both 101 and -1 are refused.
            Assert.Throws<ArgumentException>(() => helper.SetProgressPercentage(101));
            Assert.Throws<ArgumentException>(() => helper.SetProgressPercentage(-1));
        }
    }

    public class WindowSizeTests
    {
        private static void WriteResx(string i_path, params object[] i_keysAndValues)
        {
            // Arguments come in key/value pairs, so an odd count would read past the end.
            using (ResXResourceWriter writer = new ResXResourceWriter(i_path))
                for (int i = 0; i < i_keysAndValues.Length; i += 2)
                    writer.AddResource((string)i_keysAndValues[i], i_keysAndValues[i + 1]);
        }

        [Fact]
        public void SetSizeLaysOutOpenFormsFromTheirSizeFilesAndTheFontsFollow()
        {
            WindowTestSupport.NewWorkingFolderWithFont();
            string folder = TestFolders.NewTemp();
            Directory.CreateDirectory(Path.Combine(folder, "resx"));
            // Size files are looked up under "resx" in the current directory, so the test switches
            // to this folder.
            WriteResx(Path.Combine(folder, "resx", "TestButtonForm_Small.resx"), "$this.Text", "small");
            string currentDirectory = Environment.CurrentDirectory;
            WindowSizeManager sizes = WindowSizeManager.Instance;
            List<string> changes = new List<string>();
            WindowSizeManager.SizeChangedHandler fonts = (s, e) => KSuiteStaticGlobals.SetFontSize(e.NewSize);
            WindowSizeManager.SizeChangedHandler record = (s, e) => changes.Add(e.OldSize + ">" + e.NewSize);
            sizes.SizeChanging += fonts;
            sizes.SizeChanged += record;
            try
            {
                Environment.CurrentDirectory = folder;
                using (TestButtonForm form = new TestButtonForm { Text = "large" })
                {
                    BaseButton button = new BaseButton();
                    form.Add(button);
                    WindowTestSupport.Show(form);
                    Assert.Equal("large", form.Text);

                    sizes.SetSize(WindowSizeManager.Size.Small);
                    // Setting the same size twice records one change only.
                    sizes.SetSize(WindowSizeManager.Size.Small);

                    Assert.Equal("small", form.Text);
                    // Small gives 11 pt and Medium gives 16 pt through SetFontSize, in the Lato
                    // family.
                    Assert.Equal(11f, button.Font.SizeInPoints);
                    Assert.Equal(new[] { "Large>Small" }, changes);

                    sizes.SetSize(WindowSizeManager.Size.Medium);
                    Assert.Equal(16f, button.Font.SizeInPoints);
                    Assert.Equal("Lato", button.Font.FontFamily.Name);
                }
                // The test runner (2.9.3) is older than the first version with several sizes.
                Assert.False(KSuiteStaticGlobals.HasFeatureMultipleWindowSizes());
            }
            finally
            {
                // The manager is a single shared instance. Putting back Large and unhooking both
                // handlers keeps later tests starting at Large and recording nothing here.
                sizes.SetSize(WindowSizeManager.Size.Large);
                sizes.SizeChanging -= fonts;
                sizes.SizeChanged -= record;
                Environment.CurrentDirectory = currentDirectory;
            }
        }

        [Fact]
        public void LayoutFilesApplyBaseFormsFirstThenTheGeneralFileAndSkipWhatTheyCannotPlace()
        {
            WindowTestSupport.NewWorkingFolderWithFont();
            string folder = TestFolders.NewTemp();
            Directory.CreateDirectory(Path.Combine(folder, "resx"));
            // The base form's Small file is applied first, then the form's own Small file
            // overrides it ("derived"). The general file comes last and wins for the title
            // ("general"). NoSuchControl is skipped without an error.
            WriteResx(Path.Combine(folder, "resx", "BaseButtonForm_Small.resx"), "$this.Text", "base", "FormTitleLabel.Text", "base");
            WriteResx(Path.Combine(folder, "resx", "TestButtonForm_Small.resx"), "$this.Text", "derived", "FormTitleLabel.Text", "derived",
                "FormLogoPanel.Size", new Size(10, 10), "NoSuchControl.Text", "x");
            WriteResx(Path.Combine(folder, "resx", "TestButtonForm.resx"), "FormTitleLabel.Text", "general");
            string currentDirectory = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = folder;
                using (TestButtonForm form = new TestButtonForm())
                {
                    new WindowSizeResourceManager(form, WindowSizeManager.Size.Small).ApplyResources(form);

                    Assert.Equal("derived", form.Text);
                    Assert.Equal("general", form.Title);
                    Assert.Equal(new Size(10, 10), WindowTestSupport.Find<Panel>(form, "FormLogoPanel").Size);
                }
            }
            finally
            {
                Environment.CurrentDirectory = currentDirectory;
            }
        }
    }
}

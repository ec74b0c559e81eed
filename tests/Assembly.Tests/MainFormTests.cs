/*
 * Checks the registration dialog, the main window's tabbed view, the close mark of the custom tab
 * control and the slider toolbar item. Private fields and handlers are reached by reflection
 * through Field and GetMethod, so the tests can work with the window's own controls. Show sets
 * Program.MF and removes the MainForm_Load handler before showing the window, so the registration
 * dialog does not open during a test. The tab test changes the persisted UseTabs setting and
 * toggles it back at the end.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Assembly.Tests
{
    public class MainFormTests
    {
        private static object Field(object o, string name)
        {
            // Reads a non-public instance field by name; a wrong name makes GetField return null,
            // and GetValue then throws.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void WithoutKeyTheProgramIsATrialThatCannotGoOn()
        {
            // With no key file present, the dialog reports a trial that cannot go on.
            RegDlg r = new RegDlg(Program.VersionDescr, Program.VersionLink);
            Assert.True(r.IsTrial);
            Assert.False(r.CanGo);
        }

        [Fact]
        public void AWrongActivationKeyIsRefused()
        {
            RegDlg r = new RegDlg(Program.VersionDescr, Program.VersionLink);
            ((TextBox)Field(r, "productkey")).Text = "0123456789AB";
            try
            {
                // makeKeyFile is called directly with a twelve-character key that the dialog does
                // not accept: the file is written, but the state stays trial.
                typeof(RegDlg).GetMethod("makeKeyFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(r, null);
                Assert.True(File.Exists(AppDomain.CurrentDomain.BaseDirectory + "key"));
                Assert.True(r.IsTrial);
                Assert.False(r.CanGo);
            }
            finally
            {
                // The key file is deleted whatever happens, because the trial test expects no key
                // file to be present.
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + "key");
            }
        }

        /// <summary>
        /// The main window shown behind the licence: its Load, which runs the registration
        /// dialog, is unhooked before the window shows.
        /// </summary>
        internal static MainForm Show()
        {
            MainForm mf = new MainForm();
            Program.MF = mf;
            // A delegate built on the same instance and method is equal to the one that was hooked
            // up, so removing it unhooks MainForm_Load.
            mf.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), mf, "MainForm_Load");
            mf.Show();
            return mf;
        }

        [Fact]
        public void EachWindowGetsATabThatActivatesAndClosesIt()
        {
            TestDb.Fresh();
            // Tabbed view is switched on in settings; the view menu item later turns it off and on
            // again.
            Properties.Settings.Default.UseTabs = true;
            MainForm mf = Show();
            MyControlLibrary.TabCtlEx tabs = (MyControlLibrary.TabCtlEx)Field(mf, "tabControl1");
            try
            {
                mf.Suppliers();
                mf.Products();
                // DoEvents lets the queued window messages run, so each new MDI child gets its tab
                // before the counts are read.
                Application.DoEvents();
                Assert.Equal(2, tabs.TabPages.Count);
                // A tab's caption is the trimmed title of its window.
                Assert.Equal(mf.MdiChildren[0].Text.Trim(), tabs.TabPages[0].Text);
                // Window and tab point to each other: the form's Tag is its TabPage, and the
                // TabPage's Tag is its form.
                Assert.Same(tabs.TabPages[1], mf.ActiveMdiChild.Tag);

                tabs.SelectedIndex = 0;
                Application.DoEvents();
                Assert.Same(tabs.TabPages[0].Tag, mf.ActiveMdiChild);

                Form first = mf.ActiveMdiChild;
                // Calls the handler the tab control raises for a close mark click on tab 0, which
                // must dispose that window and drop its tab.
                typeof(MainForm).GetMethod("tabControl1_OnClose", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(mf, new object[] { tabs, new MyControlLibrary.CloseEventArgs(0) });
                Application.DoEvents();
                Assert.True(first.IsDisposed);
                Assert.Single(tabs.TabPages);

                ToolStripMenuItem view = (ToolStripMenuItem)Field(mf, "widokZakładkowyToolStripMenuItem");
                view.PerformClick();
                Assert.False(((Panel)Field(mf, "panel1")).Visible);
                // Reload discards unsaved values, so reading false afterwards shows that the menu
                // click saved the setting.
                Properties.Settings.Default.Reload();
                Assert.False(Properties.Settings.Default.UseTabs);
                view.PerformClick();
                Assert.True(Properties.Settings.Default.UseTabs);
            }
            finally
            {
                // The question the main window asks on closing is answered No.
                Dialogs.Answer(DialogResult.No, () => mf.Close());
            }
        }

        [Fact]
        public void TheCloseMarkRaisesOnCloseAfterConfirmation()
        {
            MyControlLibrary.TabCtlEx tabs = new MyControlLibrary.TabCtlEx();
            // A fixed item size and a fixed control size give the tabs and their close marks known
            // rectangles.
            tabs.ItemSize = new Size(180, 24);
            tabs.SizeMode = TabSizeMode.Fixed;
            tabs.Size = new Size(400, 30);
            tabs.TabPages.Add(new MyControlLibrary.TabPageEx());
            tabs.TabPages.Add(new MyControlLibrary.TabPageEx());
            tabs.CreateControl();
            int closed = -1;
            tabs.OnClose += (s, e) => closed = e.TabIndex;
            // OnMouseClick is protected on Control; invoking it through reflection dispatches to
            // the tab control's own handling, as a real click would.
            MethodInfo click = typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
            Func<Point, MouseEventArgs> at = p => new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
            Rectangle mark = tabs.GetCloseRect(1);
            Point centre = new Point(mark.X + mark.Width / 2, mark.Y + mark.Height / 2);

            // A click at the tab's top-left corner falls outside the close mark, so OnClose is not
            // raised.
            click.Invoke(tabs, new object[] { at(tabs.GetTabRect(1).Location) });
            Assert.Equal(-1, closed);
            click.Invoke(tabs, new object[] { at(centre) });
            Assert.Equal(1, closed);

            closed = -1;
            tabs.ConfirmOnClose = true;
            // With ConfirmOnClose set, the click first asks; No leaves the tab, and Yes raises
            // OnClose with index 1.
            Dialogs.Answer(DialogResult.No, () => click.Invoke(tabs, new object[] { at(centre) }));
            Assert.Equal(-1, closed);
            Dialogs.Answer(DialogResult.Yes, () => click.Invoke(tabs, new object[] { at(centre) }));
            Assert.Equal(1, closed);
        }

        [Fact]
        public void TheSliderItemPassesItsValueAndRaisesValueChanged()
        {
            ToolStripItemSlider item = new ToolStripItemSlider();
            Slider slider = (Slider)item.Control;
            item.Min = 0;
            item.Max = 10;
            int changes = 0;
            item.ValueChanged += (s, e) => changes++;
            item.Value = 4;
            Assert.Equal(4f, slider.Value);
            Assert.Equal(1, changes);
            // 40 is above Max and is clamped to 10.
            item.Value = 40;
            Assert.Equal(10f, slider.Value);
            item.Value = 10;
            // The total of 2 allows one event for the two settings together, during which the
            // value moved only once, from 4 to 10.
            Assert.Equal(2, changes);
        }
    }
}

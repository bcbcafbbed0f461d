/*
 * In-process tests of the clock form. Each test gets a fresh copy of the shipped settings file
 * beside the test host, with the update check pushed out of the way, and a PATH that finds
 * xdg-open in the stubs folder first; opened addresses are read back from the file named by
 * XDG_OPEN_LOG. Helpers reach private handlers and fields by reflection, open the context menu by
 * calling the mouse-up handler, and pump messages in WaitFor until a condition holds. Update and
 * news tests serve a canned release document from a LoopbackServer. Tests run one at a time
 * because they share the settings file, PATH and Application.OpenForms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Com.ValriLor.Common;
using Com.ValriLor.FortunesTimer;
using Com.ValriLor.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The form reads FortunesTimer.xml beside the running exe: here the test host's folder.
public class FormTests : IDisposable
{
    internal static readonly string XmlFile = Path.Combine(Application.StartupPath, "FortunesTimer.xml");
    /// <summary>
    /// Four folders up from the test output folder: the root that holds ComValriLorFortunesTimer,
    /// stubs and tests.
    /// </summary>
    internal static readonly string Root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../..");
    readonly string urls = Path.GetTempFileName();

    public FormTests()
    {
        File.Copy(Path.Combine(Root, "ComValriLorFortunesTimer/FortunesTimer.xml"), XmlFile, true);
        // A far-future update date keeps Start from opening the new-release window in tests that
        // are not about it.
        XmlHelper.Update(XmlFile, "/FortunesTimer/UploadDate", "", "2999-1-1");
        string stubs = Path.GetFullPath(Path.Combine(Root, "stubs"));
        // Joined with ':', so these tests expect a Unix PATH.
        Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
        Environment.SetEnvironmentVariable("XDG_OPEN_LOG", urls);
    }

    /// <summary>
    /// xUnit creates a new instance for each test, so the constructor and Dispose bracket every
    /// test.
    /// </summary>
    public void Dispose() { File.Delete(XmlFile); }

    internal static FrmFortunesTimer Start()
    {
        // Show plus one DoEvents lets Load run and the first layout happen without a message loop
        // of its own. The caller disposes the form.
        FrmFortunesTimer form = new FrmFortunesTimer();
        form.Show();
        Application.DoEvents();
        return form;
    }

    internal static object Call(object o, string method, params object[] args)
    {
        // Looks the method up by name alone. An overloaded name throws AmbiguousMatchException,
        // and a missing one ends in NullReferenceException.
        return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
    }

    internal static object Field(object o, string name)
    {
        return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
    }

    /// <summary>
    /// Polls up to 100 times at 100 ms, about ten seconds, pumping messages between tries so
    /// windows opened on this thread can appear. An exception from found counts as not yet. A null
    /// result means the time ran out.
    /// </summary>
    internal static T WaitFor<T>(Func<T> found) where T : class
    {
        for (int i = 0; i < 100; i++)
        {
            try { T t = found(); if (t != null) return t; } catch (Exception) { }
            Application.DoEvents();
            Thread.Sleep(100);
        }
        return null;
    }

    static IEnumerable<Control> All(Control c)
    {
        // Depth-first, each control before its children, in Controls order. The settings test
        // relies on this order to tell the NumericUpDowns and buttons apart.
        return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
    }

    internal static ToolStripItemCollection RightClick(FrmFortunesTimer form)
    {
        // A right-button mouse-up on the clock shows the popup. The items are then taken from the
        // PopupMenu's private ContextMenuStrip field.
        Call(form, "FrmFortunesTimer_MouseUp", form.clock, new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
        return ((ContextMenuStrip)Field(Field(form, "popupMenu1"), "menu")).Items;
    }

    [Fact]
    public void StartShowsTheClockAsTheSettingsSay()
    {
        using (FrmFortunesTimer form = Start())
        {
            Assert.True(form.TopMost);
            Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
            Assert.Equal(Color.White, form.TransparencyKey);
            Assert.Equal(new Rectangle(200, 150, 390, 100), form.Bounds);
            Assert.Equal(0.8, form.Opacity);
            Assert.Equal(Color.Red.ToArgb(), form.clock.ClockColor.ToArgb());
            Assert.Equal(form.Size, form.clock.Size);
            Assert.True(form.clock.Timer.Enabled);
            using (Bitmap drawn = new Bitmap(form.Width, form.Height))
            {
                form.clock.DrawToBitmap(drawn, new Rectangle(Point.Empty, drawn.Size));
                // Scans the middle pixel row for pure red, showing that segments were painted in
                // the configured colour.
                Assert.Contains(Color.Red.ToArgb(), Enumerable.Range(0, drawn.Width).Select(x => drawn.GetPixel(x, drawn.Height / 2).ToArgb()));
            }
        }
    }

    [Fact]
    public void RightClickShowsTheMenu()
    {
        using (FrmFortunesTimer form = Start())
        {
            var items = RightClick(form).Cast<ToolStripItem>();
            // Separators appear as "-". Other tests rely on this order: 1 opens the news, 3 is the
            // calendar, 5 closes.
            Assert.Equal(new[] { "系统设置", "查看更新", "-", "交易日历", "-", "关闭" },
                items.Select(i => i is ToolStripSeparator ? "-" : i.Text));
        }
    }

    [Fact]
    public void BrokerOpensItsCalendarForThePickedDate()
    {
        using (FrmFortunesTimer form = Start())
        {
            ToolStripMenuItem calendar = (ToolStripMenuItem)RightClick(form)[3];
            ((DateTimePicker)((ToolStripControlHost)calendar.DropDownItems[0]).Control).Value = new DateTime(2024, 3, 5);
            calendar.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "甲期货").PerformClick();

            // The picked date appears in the address as 20240305, and each logged address ends in
            // a newline. WaitFor rereads the log because the address may be opened after
            // PerformClick returns.
            Assert.Equal("http://calendar.example/a/20240305.html\n", WaitFor(() => File.ReadAllText(urls) == "" ? null : File.ReadAllText(urls)));
        }
    }

    [Fact]
    public void SettingsApplyAtOnceAndShowAtTheNextStart()
    {
        using (FrmFortunesTimer form = Start())
        {
            // The settings dialog opens non-modally, so it is already in OpenForms when this call
            // returns.
            Call(form, "FrmFortunesTimer_DoubleClick", form.clock, EventArgs.Empty);
            FrmOption option = Application.OpenForms.OfType<FrmOption>().Single();
            Control[] edits = All(option).ToArray();
            // In layout order the NumericUpDowns are opacity, width and height, and the first and
            // last buttons are colour and save.
            NumericUpDown[] numbers = edits.OfType<NumericUpDown>().ToArray();
            numbers[0].Value = 50;
            numbers[1].Value = 500;
            numbers[2].Value = 80;
            edits.OfType<Button>().First().BackColor = Color.Blue;
            edits.OfType<CheckBox>().Single().Checked = false;
            edits.OfType<ComboBox>().Single().SelectedIndex = 2;
            // Moved before Save, to check that the position is written even though the dialog has
            // no field for it.
            form.Location = new Point(30, 40);
            edits.OfType<Button>().Last().PerformClick();

            Assert.True(option.IsDisposed);
            Assert.Equal(new Size(500, 80), form.clock.Size);
            Assert.Equal(Color.Blue.ToArgb(), form.clock.ClockColor.ToArgb());
            Assert.Equal(2, form.AlarmMode);
        }
        using (FrmFortunesTimer form = Start())
        {
            // This form reads the file saved by the first one, so these checks prove the values
            // were stored, not just applied. The opacity of 50 comes back as 0.5.
            Assert.Equal(new Rectangle(30, 40, 500, 80), form.Bounds);
            Assert.Equal(0.5, form.Opacity);
            Assert.Equal(Color.Blue.ToArgb(), form.clock.ClockColor.ToArgb());
            Assert.False(form.TimeAlarm);
            Assert.Equal(2, form.AlarmMode);
        }
    }

    [Fact]
    public void CloseEndsTheProgram()
    {
        // Runs a real message loop, because Close must end Application.Run. The ten-second guard
        // closes the form and sets timedOut, so a failure cannot hang the test run.
        FrmFortunesTimer form = new FrmFortunesTimer();
        bool timedOut = false;
        System.Windows.Forms.Timer guard = new System.Windows.Forms.Timer { Interval = 10000 };
        guard.Tick += (s, e) => { timedOut = true; form.Close(); };
        // BeginInvoke delays the click until the loop is running. Item 5 is the close entry.
        form.Load += (s, e) => form.BeginInvoke((Action)(() => RightClick(form)[5].PerformClick()));
        guard.Start();
        Application.Run(form);
        guard.Dispose();

        Assert.False(timedOut);
        Assert.True(form.IsDisposed);
    }

    /// <summary>
    /// {0} is the release's UpdateDay. One day after the stored upload date brings up the notice,
    /// and the same day does not. The two News entries feed the news window.
    /// </summary>
    const string Release = "<ValriLor><FortunesTimer UpdateDay='{0}' Version='1.1' Title='新版' Info='说明' ImageUrl='' DownloadUrl='http://d' DetailUrl='http://e'/>"
        + "<NewsList><News Title='一' Info='甲' ImageUrl='' DownloadUrl='d1' DetailUrl='e1'/><News Title='二' Info='乙' ImageUrl='' DownloadUrl='d2' DetailUrl='e2'/></NewsList></ValriLor>";
    /// <summary>
    /// After a finished check, UploadDate must be a month from today, written without leading
    /// zeros.
    /// </summary>
    static readonly string MonthOn = DateTime.Today.AddMonths(1).ToString("yyyy-M-d");

    static string UploadDate(string wanted)
    {
        // Returns null if the value never appears, which makes the caller's Assert.Equal fail.
        return WaitFor(() => XmlHelper.Read(XmlFile, "/FortunesTimer/UploadDate", "") == wanted ? wanted : null);
    }

    static void CloseUpdateLog(string button)
    {
        // An old upload date makes the update check due as soon as the form starts.
        XmlHelper.Update(XmlFile, "/FortunesTimer/UploadDate", "", "2011-7-21");
        using (new LoopbackServer(string.Format(Release, "2011-7-22")))
        using (Start())
        {
            UpdateLog dialog = WaitFor(() => Application.OpenForms.OfType<UpdateLog>().FirstOrDefault());
            Assert.Contains("新版", All(dialog).Select(c => c.Text));
            // Invoke runs on whichever thread created the dialog, which need not be the test
            // thread. A null button means closing without pressing any button.
            if (button == null) dialog.Invoke((Action)dialog.Close);
            else dialog.Invoke((Action)All(dialog).OfType<Button>().Single(b => b.Text == button).PerformClick);
            // Waits until the notice is gone, so any date it writes is settled before the next
            // step.
            WaitFor(() => Application.OpenForms.OfType<UpdateLog>().Any() ? null : "");
        }
    }

    [Fact]
    public void IgnoringANewerReleaseMovesTheCheckAMonthOnAndClosingKeepsIt()
    {
        CloseUpdateLog("一个月后提醒");
        Assert.Equal(MonthOn, UploadDate(MonthOn));
        // Runs again from the old date. Closing the notice plainly must leave that date unchanged.
        CloseUpdateLog(null);
        Assert.Equal("2011-7-21", XmlHelper.Read(XmlFile, "/FortunesTimer/UploadDate", ""));
    }

    [Fact]
    public void NoNewerReleaseOrNoServerMovesTheCheckAMonthOnWithoutADialog()
    {
        XmlHelper.Update(XmlFile, "/FortunesTimer/UploadDate", "", "2011-7-21");
        using (new LoopbackServer(string.Format(Release, "2011-7-21")))
        using (Start())
            Assert.Equal(MonthOn, UploadDate(MonthOn));

        XmlHelper.Update(XmlFile, "/FortunesTimer/UploadDate", "", "2011-7-21");
        // With the server already stopped the check reaches nothing, yet the date still moves on a
        // month.
        using (new LoopbackServer("").Stop())
        using (Start())
            Assert.Equal(MonthOn, UploadDate(MonthOn));
        Assert.Empty(Application.OpenForms.OfType<UpdateLog>());
    }

    static string[] ShowNews(FrmFortunesTimer form)
    {
        // Item 1 opens the news window. Its titles are read through Invoke because the window may
        // belong to another thread.
        RightClick(form)[1].PerformClick();
        NewsList dialog = WaitFor(() => Application.OpenForms.OfType<NewsList>().FirstOrDefault());
        string[] titles = (string[])dialog.Invoke((Func<string[]>)(() => All(dialog).OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
        dialog.Invoke((Action)dialog.Close);
        WaitFor(() => Application.OpenForms.OfType<NewsList>().Any() ? null : "");
        return titles;
    }

    [Fact]
    public void NewsListsEveryItemAndNothingWithTheServerDown()
    {
        using (FrmFortunesTimer form = Start())
        {
            using (new LoopbackServer(string.Format(Release, "2012-5-1")))
                Assert.Equal(new[] { "一", "二" }, ShowNews(form));
            using (new LoopbackServer("").Stop())
                Assert.Empty(ShowNews(form));
        }
    }
}

/*
 * Runs a borderless, topmost window around a seven-segment clock, with its settings kept in an XML
 * file beside the executable. The constructor builds the clock, routes its mouse events and timer
 * tick here, and starts a background thread that checks a remote update log against a stored date.
 * Load then reads the trading-calendar links, window position, size, opacity, alarm options, skin
 * and alarm list from that file. Each tick turns the current second into a TimeSpan, looks it up
 * in the alarm list and chimes on half-hour marks, with sounds played on background threads.
 * Right-click opens a popup menu, and double-click opens the options form, which receives this
 * form and the file path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Com.ValriLor.Common.Module;
using Com.ValriLor.Common;
using Com.ValriLor.Utils;
using DevExpress.LookAndFeel;
using System.Collections;
using System.Threading;

namespace Com.ValriLor.FortunesTimer
{
    public partial class FrmFortunesTimer : Form
    {
        /// <summary>
        /// A single options form, reused until the user closes it; see showOption.
        /// </summary>
        FrmOption frmOption = null;
        /// <summary>
        /// When true, TimerOnTick plays the chime at every :00 and :30 mark; it is set when the
        /// TimeAlarm setting is "1".
        /// </summary>
        public bool TimeAlarm = false;
        /// <summary>
        /// Any nonzero value other than 1 falls back to the beep in TimerOnTick.
        /// </summary>
        public int AlarmMode = 0;      //0:无提醒 1:播放音乐 2:哔声
        /// <summary>
        /// Looked up each tick by a whole-second TimeSpan of the time of day, and each value is
        /// cast to ClockModule; filled by InitClockList.
        /// </summary>
        public SortedList clockList = null;
        ClockModule clockModule = null;
        /// <summary>
        /// This release's date, compared with the server's UpdateDay.
        /// </summary>
        DateTime releaseDate = new DateTime(2011,7,21);

        // Made before InitializeComponent, whose auto-scaling can already raise Resize.
        public SevenSegmentClock clock = new SevenSegmentClock();

        /// <summary>
        /// Read and written by this form, and handed to FrmOption and to the list loaders.
        /// </summary>
        string xmlFile = System.IO.Path.Combine(Application.StartupPath, "FortunesTimer.xml");
        /// <summary>
        /// Remote update log read by CheckUpdate.
        /// </summary>
        string xmlUpdateLogFile = "http://updates.example/upload/Xml/UpdateLog.xml";
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit riDate;
        private DevExpress.XtraBars.BarEditItem beDate;
        private DevExpress.XtraBars.BarSubItem biDate;
        private DevExpress.XtraBars.BarButtonItem biUpdate;

        public FrmFortunesTimer()
        {
            InitializeComponent();

            // White is both the background and the transparency key, so white areas of the form
            // show the desktop through them.
            BackColor = Color.White;
            TransparencyKey = this.BackColor;

            clock.IsDrawShadow = false;
            clock.ClockColor = Color.Red;
            clock.SevenSegmentClockStyle = SevenSegmentClockStyle.TimeOnly;
            // The clock covers the form, so its mouse events go to the same handlers as the form's
            // for dragging, the menu and the options form.
            clock.DoubleClick += new EventHandler(FrmFortunesTimer_DoubleClick);
            clock.MouseDown += new MouseEventHandler(FrmFortunesTimer_MouseDown);
            clock.MouseMove += new MouseEventHandler(FrmFortunesTimer_MouseMove);
            clock.MouseUp += new MouseEventHandler(FrmFortunesTimer_MouseUp);
            Controls.Add(clock);
            // Above panel1, which would otherwise hide the clock's top.
            clock.BringToFront();

            // 开始
            clock.Start();

            //绑定tick事件
            clock.Timer.Tick += new EventHandler(TimerOnTick);

            //新线程检查更新
            Thread thread = new Thread(new ThreadStart(CheckUpdate));
            // Background, so a pending update check does not keep the process alive after exit.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Runs on its own thread; the stored UploadDate is the earliest day to check again, so a
        /// date written one month ahead skips the server until that day.
        /// </summary>
        private void CheckUpdate()
        {
            DateTime uploadDate = DateTime.Parse(XmlHelper.Read(xmlFile, "/FortunesTimer/UploadDate", ""));

            // Drops the time of day so the comparison with Today is made per day.
            uploadDate = uploadDate.Date;
            if (DateTime.Today < uploadDate) return;

            UpdateLogConfig updateLogConfig = new UpdateLogConfig(xmlUpdateLogFile);
            UpdateLogModule log = updateLogConfig.GetSettings("/ValriLor/FortunesTimer");

            // The dialog is offered only when the server's UpdateDay is later than releaseDate. Only an
            // Ignore result postpones the next check; any other result leaves the stored date, so
            // the check runs again next start.
            if (log != null && log.UpdateDay > releaseDate)
            {
                UpdateLog dialog = new UpdateLog(UserLookAndFeel.Default.SkinName,log);
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.Ignore)
                {
                    // 更新最新日期
                    // AddMonths clamps to the month's end, so the 31st plus one month gives the
                    // last day of a shorter month.
                    uploadDate = DateTime.Today.AddMonths(1);
                    // Written as yyyy-M-d, which DateTime.Parse reads back at the next start.
                    XmlHelper.Update(xmlFile, "/FortunesTimer/UploadDate", "", uploadDate.ToString("yyyy-M-d"));
                }
            }
            else
            {
                // 更新最新日期
                uploadDate = DateTime.Today.AddMonths(1);
                XmlHelper.Update(xmlFile, "/FortunesTimer/UploadDate", "", uploadDate.ToString("yyyy-M-d"));
            }
        }

        private void TimerOnTick(object obj, EventArgs ea)
        {
            // Formatting to HH:mm:ss drops the milliseconds, so 9:30:00.412 becomes 09:30:00 and
            // can match a whole-second key.
            TimeSpan t = TimeSpan.Parse(DateTime.Now.ToString("HH:mm:ss"));

            //自定义提醒
            if (AlarmMode != 0 && clockList.ContainsKey(t) && ((ClockModule)clockList[t]).IsEnable)
            {
                // Kept in a field for MusicPlay, which reads it as its thread starts, before a
                // later alarm can replace it.
                clockModule = (ClockModule)clockList[t];

                // 提醒
                Thread thread = new Thread(new ThreadStart(Beep));
                // Only mode 1 replaces the default beep thread with music playback.
                if (AlarmMode == 1) thread = new Thread(new ThreadStart(MusicPlay));
                thread.IsBackground = true;
                thread.Start();
            }

            // The half-hour chime is independent of the custom alarms, so both can sound in the
            // same tick.
            if (!TimeAlarm) return;

            // 播放音乐
            if (t.Minutes == 0 || t.Minutes == 30)
            {
                // Limits the chime to ticks within the first second of a :00 or :30 minute.
                if (t.Seconds == 0)
                {
                    Thread thread = new Thread(new ThreadStart(BeepPlay));
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
        }

        // 计算机哔声
        private void Beep()
        {
            // Two 1500 Hz tones of 150 ms and then 500 ms, 100 ms apart; Console.Beep blocks until
            // each tone ends, which is why this runs on its own thread.
            Console.Beep(1500, 150);
            Thread.Sleep(100);
            Console.Beep(1500, 500);
        }

        // 程序哔声
        private void BeepPlay()
        {
            MusicHelper.PlayMusic(Application.StartupPath + "/Wav/Chimes.wav");
        }

        // 播放音乐
        void MusicPlay()
        {
            string music = clockModule.Music;
            // The chime plays first, then after 1.2 seconds the alarm's own file.
            MusicHelper.PlayMusic(Application.StartupPath + "/Wav/Chimes.wav");
            Thread.Sleep(1200);
            MusicHelper.PlayMusic(music);
        }

        // 加载
        private void FrmFortunesTimer_Load(object sender, EventArgs e)
        {
            // Builds the trading-calendar menu, restores the window and alarm options, applies the
            // skin, and lastly loads the alarm list that TimerOnTick reads.
            InitJiaoYiRiLi();
            Init();
            InitSkins();
            InitClockList();
        }

        // 加载提醒列表
        private void InitClockList()
        {
            ClockListModule clockListModule = new ClockListModule(xmlFile);
            clockList = clockListModule.GetSettings("/FortunesTimer/ClockList");
        }

        // 加载皮肤
        private void InitSkins()
        {
            // 皮肤换肤
            UserLookAndFeel.Default.SetSkinStyle(XmlHelper.Read(xmlFile, "/FortunesTimer/SkinName", ""));
            UserLookAndFeel.Default.UseDefaultLookAndFeel = true;
        }

        // 控件初始化
        private void Init()
        {
            // Each value is parsed with no fallback, so int.Parse or double.Parse throws unless
            // the file holds numeric position, size, opacity, mode and colour entries.
            Left = int.Parse(XmlHelper.Read(xmlFile, "/FortunesTimer/LastPosition", "Left"));
            Top = int.Parse(XmlHelper.Read(xmlFile, "/FortunesTimer/LastPosition", "Top"));
            Width = int.Parse(XmlHelper.Read(xmlFile, "/FortunesTimer/LastSize", "Width"));
            Height = int.Parse(XmlHelper.Read(xmlFile, "/FortunesTimer/LastSize", "Height"));
            Opacity = double.Parse(XmlHelper.Read(xmlFile, "/FortunesTimer/Opacity", ""));

            TimeAlarm = XmlHelper.Read(xmlFile, "/FortunesTimer/TimeAlarm", "") == "1";
            AlarmMode = int.Parse(XmlHelper.Read(xmlFile, "/FortunesTimer/AlarmMode", ""));
            // The colour is stored as a signed ARGB integer, so -65536 gives opaque red.
            clock.ClockColor = Color.FromArgb(int.Parse(XmlHelper.Read(xmlFile, "/FortunesTimer/ClockColor", "")));
        }

        private void FrmFortunesTimer_Resize(object sender, EventArgs e)
        {
            // Keeps the clock filling the whole form, including after Init restores the saved
            // size.
            clock.Height = Height;
            clock.Width = Width;
        }

        private void FrmFortunesTimer_DoubleClick(object sender, EventArgs e)
        {
            showOption();
        }

        /// <summary>
        /// The negated press point inside the clicked control, added to the screen cursor position
        /// while dragging.
        /// </summary>
        private Point mouse_offset;
        #region 拖动时钟
        private void FrmFortunesTimer_MouseDown(object sender, MouseEventArgs e)
        {
            // A press at (30, 10) stores (-30, -10).
            mouse_offset = new Point(-e.X, -e.Y);
        }

        private void FrmFortunesTimer_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A cursor at (500, 200) with offset (-30, -10) moves the form's corner to (470,
                // 190), so the grabbed point stays under the cursor.
                Point mousePos = Control.MousePosition;
                mousePos.Offset(mouse_offset.X, mouse_offset.Y);
                Location = mousePos;
            }
        }
        #endregion

        private void FrmFortunesTimer_MouseUp(object sender, MouseEventArgs e)
        {
            //显示Popup菜单
            if (e.Button == MouseButtons.Right)
            {
                // Uses screen coordinates, so the menu opens at the cursor whether the click came
                // from the form, the clock or the tray icon.
                popupMenu1.ShowPopup(Control.MousePosition);
            }
        }

        // 交易日历
        public void InitJiaoYiRiLi()
        {
            // Defaults the picker to today, in a form that OnJiaoYiRiLiItemClick parses back.
            beDate.EditValue = DateTime.Now.ToString("yyyy-M-d");
            // 日期选择
            biDate.Reset();

            FuturesCorpListModule fcl = new FuturesCorpListModule(xmlFile);
            SortedList list = fcl.GetSettings("/FortunesTimer/CorpList");

            // Adds one menu item per entry, in key order: the key becomes the caption and the
            // value, a URL template, is kept in Tag.
            foreach (DictionaryEntry d in list)
            {
                DevExpress.XtraBars.BarButtonItem item = new DevExpress.XtraBars.BarButtonItem();

                item.Caption = d.Key.ToString();
                item.Tag = d.Value;
                item.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(OnJiaoYiRiLiItemClick);
                biDate.AddItem(item);
            }
        }

        // 点击期货公司交易日历
        private void OnJiaoYiRiLiItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The #yyyy#, #mm# and #dd# placeholders take the picked date; month 7 and day 5
            // become "07" and "05".
            string url = e.Item.Tag.ToString();

            DateTime dt = DateTime.Parse(beDate.EditValue.ToString());
            url = url.Replace("#yyyy#", dt.Year.ToString());
            url = url.Replace("#mm#", dt.ToString("MM"));
            url = url.Replace("#dd#", dt.ToString("dd"));

            UrlHelper.Open(url);
        }

        private void biExit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Application.Exit();
        }

        private void biSystemSet_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            showOption();
        }

        private void showOption()
        {
            // Creates a form only when none exists or the last one was closed and disposed;
            // otherwise the open one is shown again.
            if(frmOption==null || frmOption.IsDisposed)
                frmOption = new FrmOption(this, xmlFile);

            frmOption.Show();
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            showOption();
        }

        private void biUpdate_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Fetches the news on a background thread so the menu returns at once, and the dialog
            // is shown modally from that thread.
            Thread thread = new Thread(new ThreadStart(getNewsList));
            thread.IsBackground = true;
            thread.Start();
        }

        private void getNewsList()
        {
            News news = new News();
            SortedList newslist = news.GetSettings("/ValriLor/NewsList");
            NewsList dialog = new NewsList(UserLookAndFeel.Default.SkinName, newslist);
            dialog.ShowDialog();
        }
    }
}

/*
 * A new-release notice showing the release's title, version and date, its description and an image
 * the PictureBox loads itself from ImageUrl. The download and detail buttons open their addresses
 * through UrlHelper.Open and leave the window open. The ignore button works through its
 * DialogResult, so a caller that opens this window with ShowDialog gets Ignore only from that
 * button. Closing it from the title bar gives Cancel instead.
 */
using System.Windows.Forms;
using Com.ValriLor.Common.Module;
using Com.ValriLor.Utils;

namespace Com.ValriLor.Common
{
    /// <summary>
    /// 新版本提示；“一个月后提醒”以 DialogResult.Ignore 关闭
    /// </summary>
    public class UpdateLog : Form
    {
        public UpdateLog(string skinName, UpdateLogModule log)
        {
            Text = "发现新版本";
            StartPosition = FormStartPosition.CenterScreen;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(10) };
            panel.Controls.Add(new Label { Text = log.Title, AutoSize = true });
            // The date uses a custom format whose hyphens are literal, so it reads the same in any
            // culture. Version is shown as given.
            panel.Controls.Add(new Label { Text = "版本：" + log.Version + "    发布日期：" + log.UpdateDay.ToString("yyyy-MM-dd"), AutoSize = true });
            panel.Controls.Add(new TextBox { Text = log.Info, Multiline = true, ReadOnly = true, Width = 360, Height = 80 });
            // ImageLocation makes the PictureBox fetch the image from that path or address on its
            // own, without blocking this constructor.
            panel.Controls.Add(new PictureBox { ImageLocation = log.ImageUrl, SizeMode = PictureBoxSizeMode.Zoom, Width = 360, Height = 120 });

            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true };
            Button download = new Button { Text = "下载", AutoSize = true };
            download.Click += (s, e) => UrlHelper.Open(log.DownloadUrl);
            Button detail = new Button { Text = "详细", AutoSize = true };
            detail.Click += (s, e) => UrlHelper.Open(log.DetailUrl);
            Button ignore = new Button { Text = "一个月后提醒", AutoSize = true, DialogResult = DialogResult.Ignore };
            buttons.Controls.AddRange(new Control[] { download, detail, ignore });
            panel.Controls.Add(buttons);
            Controls.Add(panel);
        }
    }
}

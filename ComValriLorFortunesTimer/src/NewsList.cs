/*
 * A news window with one row per NewsModule, taken from the SortedList's values in key order. Its
 * buttons open the selected entry's detail or download address through UrlHelper.Open. Each row
 * keeps its NewsModule in Tag, which the click handlers cast back. With no row selected the
 * buttons do nothing, and double-clicking a row acts as the detail button.
 */
using System.Collections;
using System.Windows.Forms;
using Com.ValriLor.Common.Module;
using Com.ValriLor.Utils;

namespace Com.ValriLor.Common
{
    /// <summary>
    /// 公告列表；打开所选公告的详细或下载地址
    /// </summary>
    public class NewsList : Form
    {
        public NewsList(string skinName, SortedList newslist)
        {
            Text = "查看更新";
            StartPosition = FormStartPosition.CenterScreen;
            Width = 480;
            Height = 300;
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false };
            list.Columns.Add("标题", 150);
            list.Columns.Add("简介", 300);
            // Every value must be a NewsModule, or the foreach cast throws. An empty list just
            // shows a window with no rows.
            foreach (NewsModule news in newslist.Values)
            {
                list.Items.Add(new ListViewItem(new[] { news.Title, news.Info }) { Tag = news });
            }

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            Button detail = new Button { Text = "详细", AutoSize = true };
            detail.Click += (s, e) => { if (list.SelectedItems.Count > 0) UrlHelper.Open(((NewsModule)list.SelectedItems[0].Tag).DetailUrl); };
            Button download = new Button { Text = "下载", AutoSize = true };
            download.Click += (s, e) => { if (list.SelectedItems.Count > 0) UrlHelper.Open(((NewsModule)list.SelectedItems[0].Tag).DownloadUrl); };
            list.DoubleClick += (s, e) => detail.PerformClick();
            buttons.Controls.AddRange(new Control[] { detail, download });
            Controls.Add(list);
            Controls.Add(buttons);
        }
    }
}

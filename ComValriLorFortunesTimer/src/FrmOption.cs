/*
 * A fixed-size settings dialog that loads the running clock form's values, lets the user edit
 * opacity, clock colour, the on-the-hour and half-hour chime, the alert mode and the size, and on
 * Save writes them back into that form and into the XML settings file. The constructor reads from
 * main, including main.clock, so that form and its clock must exist before the dialog is built.
 * btnColor's BackColor holds the colour being edited between the colour picker and Save.
 * btnSave_Click updates the live form first and then stores each value with its own
 * XmlHelper.Update call, which reloads and resaves the file each time.
 */
using System;
using System.Windows.Forms;
using Com.ValriLor.Utils;

namespace Com.ValriLor.FortunesTimer
{
    /// <summary>
    /// 系统设置
    /// </summary>
    public class FrmOption : Form
    {
        FrmFortunesTimer main;
        string xmlFile;
        /// <summary>
        /// Opacity is edited as a whole percent from 1 to 100. The form's 0.0–1.0 Opacity is
        /// multiplied by 100 on load and divided by 100 on save, so 50 becomes 0.5.
        /// </summary>
        NumericUpDown nudOpacity = new NumericUpDown { Minimum = 1, Maximum = 100 };
        Button btnColor = new Button { Text = "选择颜色" };
        CheckBox chkTimeAlarm = new CheckBox { Text = "整点、半点报时" };
        ComboBox cmbAlarmMode = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// Assigning a NumericUpDown Value outside Minimum..Maximum throws. A form wider or taller
        /// than 10000 pixels would therefore make the constructor fail.
        /// </summary>
        NumericUpDown nudWidth = new NumericUpDown { Minimum = 1, Maximum = 10000 };
        NumericUpDown nudHeight = new NumericUpDown { Minimum = 1, Maximum = 10000 };
        Button btnSave = new Button { Text = "保存" };

        public FrmOption(FrmFortunesTimer main, string xmlFile)
        {
            this.main = main;
            this.xmlFile = xmlFile;
            Text = "系统设置";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // The item order is the index stored as AlarmMode: 0 no alert, 1 play music, 2 beep.
            // SelectedIndex below needs main.AlarmMode to be 0, 1 or 2, otherwise the constructor
            // throws.
            cmbAlarmMode.Items.AddRange(new object[] { "无提醒", "播放音乐", "哔声" });

            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
            // With two columns the panel fills row by row, label then editor, so this list's order
            // is the layout. The empty Label keeps Save in the second column.
            table.Controls.AddRange(new Control[] {
                new Label { Text = "透明度(%)" }, nudOpacity,
                new Label { Text = "时钟颜色" }, btnColor,
                new Label { Text = "报时" }, chkTimeAlarm,
                new Label { Text = "提醒方式" }, cmbAlarmMode,
                new Label { Text = "宽度" }, nudWidth,
                new Label { Text = "高度" }, nudHeight,
                new Label(), btnSave });
            Controls.Add(table);
            AcceptButton = btnSave;

            // 显示当前设置
            nudOpacity.Value = (decimal)Math.Round(main.Opacity * 100);
            btnColor.BackColor = main.clock.ClockColor;
            chkTimeAlarm.Checked = main.TimeAlarm;
            cmbAlarmMode.SelectedIndex = main.AlarmMode;
            nudWidth.Value = main.Width;
            nudHeight.Value = main.Height;

            btnColor.Click += btnColor_Click;
            btnSave.Click += btnSave_Click;
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            // The picker opens on the colour currently shown, and only an OK result changes it.
            // Nothing reaches the clock until Save.
            using (ColorDialog dialog = new ColorDialog { Color = btnColor.BackColor })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK) btnColor.BackColor = dialog.Color;
            }
        }

        // 保存：应用到时钟并写入配置文件
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The running form is changed first, so the clock reacts at once. The file writes
            // below then read their values back from main.
            main.Opacity = (double)nudOpacity.Value / 100;
            main.TimeAlarm = chkTimeAlarm.Checked;
            main.AlarmMode = cmbAlarmMode.SelectedIndex;
            main.clock.ClockColor = btnColor.BackColor;
            main.Width = (int)nudWidth.Value;
            main.Height = (int)nudHeight.Value;

            // The position is saved as well, though the dialog has no field for it, so a move of
            // the clock since startup is kept for the next start. If the file lacks any of these
            // nodes, Update throws, and the later writes and Close are skipped.
            XmlHelper.Update(xmlFile, "/FortunesTimer/LastPosition", "Left", main.Left.ToString());
            XmlHelper.Update(xmlFile, "/FortunesTimer/LastPosition", "Top", main.Top.ToString());
            XmlHelper.Update(xmlFile, "/FortunesTimer/LastSize", "Width", main.Width.ToString());
            XmlHelper.Update(xmlFile, "/FortunesTimer/LastSize", "Height", main.Height.ToString());
            XmlHelper.Update(xmlFile, "/FortunesTimer/Opacity", "", main.Opacity.ToString());
            XmlHelper.Update(xmlFile, "/FortunesTimer/TimeAlarm", "", main.TimeAlarm ? "1" : "0");
            XmlHelper.Update(xmlFile, "/FortunesTimer/AlarmMode", "", cmbAlarmMode.SelectedIndex.ToString());
            // The colour is stored as its signed 32-bit ARGB integer; opaque red, 0xFFFF0000, is
            // written as -65536.
            XmlHelper.Update(xmlFile, "/FortunesTimer/ClockColor", "", main.clock.ClockColor.ToArgb().ToString());
            Close();
        }
    }
}

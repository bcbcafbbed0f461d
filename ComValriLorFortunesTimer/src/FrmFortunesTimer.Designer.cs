namespace Com.ValriLor.FortunesTimer
{
    partial class FrmFortunesTimer
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFortunesTimer));
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.biSystemSet = new DevExpress.XtraBars.BarButtonItem();
            this.biDate = new DevExpress.XtraBars.BarSubItem();
            this.beDate = new DevExpress.XtraBars.BarEditItem();
            this.riDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.biExit = new DevExpress.XtraBars.BarButtonItem();
            this.biUpdate = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.riDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDate.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // biDate
            // 
            this.biDate.Caption = "交易日历";
            this.biDate.Glyph = global::Com.ValriLor.FortunesTimer.Properties.Resources.CustomersByDate_16x16;
            this.biDate.Id = 2;
            this.biDate.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.beDate)});
            this.biDate.Name = "biDate";
            // 
            // beDate
            // 
            this.beDate.Caption = "日期选择";
            this.beDate.Edit = this.riDate;
            this.beDate.Id = 7;
            this.beDate.Name = "beDate";
            this.beDate.Width = 100;
            // 
            // riDate
            // 
            this.riDate.AutoHeight = false;
            this.riDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.riDate.Name = "riDate";
            this.riDate.UseParentBackground = true;
            this.riDate.VistaEditTime = DevExpress.Utils.DefaultBoolean.False;
            // 
            // riDate.VistaTimeProperties
            // 
            this.riDate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.riDate.VistaTimeProperties.UseParentBackground = true;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "金桥 期货时钟";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FrmFortunesTimer_MouseUp);
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ApplicationButtonText = null;
            this.ribbonControl1.BackColor = System.Drawing.SystemColors.Control;
            // 
            // 
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.ExpandCollapseItem.Name = "";
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl1.ExpandCollapseItem,
            this.biSystemSet,
            this.biDate,
            this.biExit,
            this.beDate,
            this.biUpdate});
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 9;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riDate});
            this.ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowCategoryInCaption = false;
            this.ribbonControl1.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl1.ShowToolbarCustomizeItem = false;
            this.ribbonControl1.Size = new System.Drawing.Size(390, 25);
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Above;
            this.ribbonControl1.TransparentEditors = true;
            this.ribbonControl1.Visible = false;
            // 
            // biSystemSet
            // 
            this.biSystemSet.Caption = "系统设置";
            this.biSystemSet.Glyph = global::Com.ValriLor.FortunesTimer.Properties.Resources.LayoutOptions_16x16;
            this.biSystemSet.Id = 1;
            this.biSystemSet.Name = "biSystemSet";
            this.biSystemSet.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biSystemSet_ItemClick);
            // 
            // biExit
            // 
            this.biExit.Caption = "关闭";
            this.biExit.Glyph = global::Com.ValriLor.FortunesTimer.Properties.Resources.Close_16x16;
            this.biExit.Id = 6;
            this.biExit.Name = "biExit";
            this.biExit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biExit_ItemClick);
            // 
            // biUpdate
            // 
            this.biUpdate.Caption = "查看更新";
            this.biUpdate.Glyph = global::Com.ValriLor.FortunesTimer.Properties.Resources.GenerateData_16x16;
            this.biUpdate.Id = 8;
            this.biUpdate.Name = "biUpdate";
            this.biUpdate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.biUpdate_ItemClick);
            // 
            // popupMenu1
            // 
            this.popupMenu1.ItemLinks.Add(this.biSystemSet);
            this.popupMenu1.ItemLinks.Add(this.biUpdate);
            this.popupMenu1.ItemLinks.Add(this.biDate, true);
            this.popupMenu1.ItemLinks.Add(this.biExit, true);
            this.popupMenu1.Name = "popupMenu1";
            this.popupMenu1.Ribbon = this.ribbonControl1;
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(772, 25);
            this.panel1.TabIndex = 1;
            // 
            // FrmFortunesTimer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 259);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ribbonControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmFortunesTimer";
            this.Opacity = 0.4;
            this.ShowInTaskbar = false;
            this.Text = "金桥 看盘时钟";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmFortunesTimer_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FrmFortunesTimer_MouseUp);
            this.DoubleClick += new System.EventHandler(this.FrmFortunesTimer_DoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrmFortunesTimer_MouseUp);
            this.Resize += new System.EventHandler(this.FrmFortunesTimer_Resize);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FrmFortunesTimer_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.riDate.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.BarButtonItem biSystemSet;
        private DevExpress.XtraBars.BarButtonItem biExit;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private System.Windows.Forms.Panel panel1;
    }
}

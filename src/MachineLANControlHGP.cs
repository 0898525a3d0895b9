/*
 * Edits a list of network destinations (ID, IPv4 address, port) for a driver and moves them
 * between a DataGrid and the key/value store m_api. DoDataExchange drives the flow: on load it
 * builds one of two grid layouts, chosen by the ListReg flag, and fills it from m_api or from the
 * cached lists; on save it validates the rows and writes them back. List mode stores up to 64
 * entries as four strings "C0".."C3" of 16 hex-encoded entries each. Toggling the checkbox carries
 * values between the single-entry state m_Item and the list state m_ListView and rebuilds the
 * grid. Cell edits are range-checked and reformatted in a ColumnChanging handler; keys and clicks
 * add, copy, paste and delete rows, and the import and export links read and write the list as
 * CSV.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.IO;
using System.Text;
using Microsoft.Win32;
using System.Data;
using BradeVel.BaseClasses.EditDriver.Interface;
using EditDriver;

namespace BradeVel.Drivers.KEY_KETH
{
    /// <summary>
    /// One grid serves two modes: with cbListReg checked it has ID, IP address and port columns and
    /// accepts up to 64 rows; unchecked it shows one IP address and port row with a blank read-only
    /// third column.
    /// </summary>
    public class MachineLANControlHGP : BradeVel.BaseClasses.EditDriver.DriverControl
	{
        private System.Windows.Forms.ComboBox cbSeries;
        private System.Windows.Forms.Label lbSeries;
        private System.Windows.Forms.CheckBox cbListReg;
        private System.Windows.Forms.LinkLabel linkExport;
        private System.Windows.Forms.LinkLabel linkImport;
        private System.Windows.Forms.Button bnDefault;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGrid dataGridDesSet;
        /// <summary>
        /// ListItem entries for list mode, filled from m_api on a first load or from the grid when
        /// the checkbox is cleared; UpdateListView(true) copies them into the grid.
        /// </summary>
        private ArrayList m_ListView = new ArrayList();
        /// <summary>
        /// IDs copied out of m_ListView by InitID during a summary load.
        /// </summary>
        private ArrayList m_uiID = new ArrayList();
        /// <summary>
        /// Rows captured by Ctrl+C and inserted by Ctrl+V in ProcessCmdKey; this list is private to
        /// the control and the system clipboard is not touched.
        /// </summary>
        private ArrayList m_clipboard = new ArrayList();
        /// <summary>
        /// False means the next list-mode load must parse m_api; SetDataGridItems_Enable sets it
        /// true afterwards, so later toggles redisplay m_ListView instead. DoDataExchange clears it
        /// on every load.
        /// </summary>
        private bool bFirstLoad_Enable;
        /// <summary>
        /// Same role as bFirstLoad_Enable for single mode: false makes SetDataGridItems_Disable
        /// read IPAddress and PortNo from m_api.
        /// </summary>
        private bool bFirstLoad_Disable;
        /// <summary>
        /// True while dataGridDesSet_Paint has narrowed column 2 for the scroll bar, so the
        /// narrowing is applied once and undone once when the bar hides.
        /// </summary>
        private bool bVScroll; // VScrollバーの表示状態
        /// <summary>
        /// Single-mode entry. A never-assigned struct has port 0, which cbListReg_CheckedChanged
        /// uses to tell that nothing has been loaded into it yet.
        /// </summary>
        private ListItem m_Item;
        private System.Resources.ResourceManager rm;
        /// <summary>
        /// Localized header texts, used as DataColumn names, mapping names and header captions at
        /// once; DataGrid_ColumnChanging identifies an edited column by comparing its name with
        /// these.
        /// </summary>
        private string colID;
        private string colIPAddress;
        private string colPortNo;
        private System.Windows.Forms.OpenFileDialog ImportFileDialog;
        
        /// <summary>
        /// Index names for the iPos array.
        /// </summary>
        private enum CSV_INFO
        {
            ID,
            IPADDR,
            PORTNO
        }

        /// <summary>
        /// Column position of ID, IP address and port in the CSV header row, -1 while not found;
        /// written by GetCsvRowTitleIndex and checked by SetfromCsv.
        /// </summary>
        int[] iPos = {-1, -1, -1};

        private System.Windows.Forms.Label lbWarning;
        private System.Windows.Forms.ContextMenu contextMenu_RightClick;
        private System.Windows.Forms.MenuItem Delete;
        private System.Windows.Forms.Label lbListReg;
        private System.Windows.Forms.SaveFileDialog ExportFileDialog;

        public MachineLANControlHGP()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

			// The summary key "[node],model" is displayed with the series label's text as its
			// title.
			Group = "guimachinelan";
            m_TitleTbl[String.Format("[node],{0}", "model")] = lbSeries.Text;
            // Puts the default button's bottom-right corner on the control's bottom-right corner;
            // for a 400x300 control and a 75x23 button the location is (325, 277).
            System.Drawing.Point pos = new Point(Size.Width - bnDefault.Size.Width,
                                                 Size.Height - bnDefault.Size.Height);
            bnDefault.Location = pos;

            // String resources are looked up under the namespace plus ".String", here
            // "BradeVel.Drivers.KEY_KETH.String", in the executing assembly.
            rm = new System.Resources.ResourceManager(
                        String.Format("{0}.String", GetType().Namespace),
                        Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only on an explicit Dispose, not from a finalizer.
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MachineLANControlHGP));
            this.cbSeries = new System.Windows.Forms.ComboBox();
            this.lbSeries = new System.Windows.Forms.Label();
            this.cbListReg = new System.Windows.Forms.CheckBox();
            this.linkExport = new System.Windows.Forms.LinkLabel();
            this.linkImport = new System.Windows.Forms.LinkLabel();
            this.bnDefault = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dataGridDesSet = new System.Windows.Forms.DataGrid();
            this.contextMenu_RightClick = new System.Windows.Forms.ContextMenu();
            this.Delete = new System.Windows.Forms.MenuItem();
            this.ImportFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.ExportFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.lbWarning = new System.Windows.Forms.Label();
            this.lbListReg = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridDesSet)).BeginInit();
            this.SuspendLayout();
            // 
            // cbSeries
            // 
            this.cbSeries.AccessibleDescription = resources.GetString("cbSeries.AccessibleDescription");
            this.cbSeries.AccessibleName = resources.GetString("cbSeries.AccessibleName");
            this.cbSeries.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbSeries.Anchor")));
            this.cbSeries.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbSeries.BackgroundImage")));
            this.cbSeries.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbSeries.Dock")));
            this.cbSeries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSeries.Enabled = ((bool)(resources.GetObject("cbSeries.Enabled")));
            this.cbSeries.Font = ((System.Drawing.Font)(resources.GetObject("cbSeries.Font")));
            this.cbSeries.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbSeries.ImeMode")));
            this.cbSeries.IntegralHeight = ((bool)(resources.GetObject("cbSeries.IntegralHeight")));
            this.cbSeries.ItemHeight = ((int)(resources.GetObject("cbSeries.ItemHeight")));
            this.cbSeries.Items.AddRange(new object[] {
            resources.GetString("cbSeries.Items"),
            resources.GetString("cbSeries.Items1")});
            this.cbSeries.Location = ((System.Drawing.Point)(resources.GetObject("cbSeries.Location")));
            this.cbSeries.MaxDropDownItems = ((int)(resources.GetObject("cbSeries.MaxDropDownItems")));
            this.cbSeries.MaxLength = ((int)(resources.GetObject("cbSeries.MaxLength")));
            this.cbSeries.Name = "cbSeries";
            this.cbSeries.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbSeries.RightToLeft")));
            this.cbSeries.Size = ((System.Drawing.Size)(resources.GetObject("cbSeries.Size")));
            this.cbSeries.TabIndex = ((int)(resources.GetObject("cbSeries.TabIndex")));
            this.cbSeries.Text = resources.GetString("cbSeries.Text");
            this.cbSeries.Visible = ((bool)(resources.GetObject("cbSeries.Visible")));
            // 
            // lbSeries
            // 
            this.lbSeries.AccessibleDescription = resources.GetString("lbSeries.AccessibleDescription");
            this.lbSeries.AccessibleName = resources.GetString("lbSeries.AccessibleName");
            this.lbSeries.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbSeries.Anchor")));
            this.lbSeries.AutoSize = ((bool)(resources.GetObject("lbSeries.AutoSize")));
            this.lbSeries.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbSeries.Dock")));
            this.lbSeries.Enabled = ((bool)(resources.GetObject("lbSeries.Enabled")));
            this.lbSeries.Font = ((System.Drawing.Font)(resources.GetObject("lbSeries.Font")));
            this.lbSeries.Image = ((System.Drawing.Image)(resources.GetObject("lbSeries.Image")));
            this.lbSeries.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbSeries.ImageAlign")));
            this.lbSeries.ImageIndex = ((int)(resources.GetObject("lbSeries.ImageIndex")));
            this.lbSeries.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbSeries.ImeMode")));
            this.lbSeries.Location = ((System.Drawing.Point)(resources.GetObject("lbSeries.Location")));
            this.lbSeries.Name = "lbSeries";
            this.lbSeries.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbSeries.RightToLeft")));
            this.lbSeries.Size = ((System.Drawing.Size)(resources.GetObject("lbSeries.Size")));
            this.lbSeries.TabIndex = ((int)(resources.GetObject("lbSeries.TabIndex")));
            this.lbSeries.Text = resources.GetString("lbSeries.Text");
            this.lbSeries.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbSeries.TextAlign")));
            this.lbSeries.Visible = ((bool)(resources.GetObject("lbSeries.Visible")));
            // 
            // cbListReg
            // 
            this.cbListReg.AccessibleDescription = resources.GetString("cbListReg.AccessibleDescription");
            this.cbListReg.AccessibleName = resources.GetString("cbListReg.AccessibleName");
            this.cbListReg.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbListReg.Anchor")));
            this.cbListReg.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("cbListReg.Appearance")));
            this.cbListReg.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbListReg.BackgroundImage")));
            this.cbListReg.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbListReg.CheckAlign")));
            this.cbListReg.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbListReg.Dock")));
            this.cbListReg.Enabled = ((bool)(resources.GetObject("cbListReg.Enabled")));
            this.cbListReg.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("cbListReg.FlatStyle")));
            this.cbListReg.Font = ((System.Drawing.Font)(resources.GetObject("cbListReg.Font")));
            this.cbListReg.Image = ((System.Drawing.Image)(resources.GetObject("cbListReg.Image")));
            this.cbListReg.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbListReg.ImageAlign")));
            this.cbListReg.ImageIndex = ((int)(resources.GetObject("cbListReg.ImageIndex")));
            this.cbListReg.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbListReg.ImeMode")));
            this.cbListReg.Location = ((System.Drawing.Point)(resources.GetObject("cbListReg.Location")));
            this.cbListReg.Name = "cbListReg";
            this.cbListReg.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbListReg.RightToLeft")));
            this.cbListReg.Size = ((System.Drawing.Size)(resources.GetObject("cbListReg.Size")));
            this.cbListReg.TabIndex = ((int)(resources.GetObject("cbListReg.TabIndex")));
            this.cbListReg.Text = resources.GetString("cbListReg.Text");
            this.cbListReg.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("cbListReg.TextAlign")));
            this.cbListReg.Visible = ((bool)(resources.GetObject("cbListReg.Visible")));
            this.cbListReg.CheckedChanged += new System.EventHandler(this.cbListReg_CheckedChanged);
            // 
            // linkExport
            // 
            this.linkExport.AccessibleDescription = resources.GetString("linkExport.AccessibleDescription");
            this.linkExport.AccessibleName = resources.GetString("linkExport.AccessibleName");
            this.linkExport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkExport.Anchor")));
            this.linkExport.AutoSize = ((bool)(resources.GetObject("linkExport.AutoSize")));
            this.linkExport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkExport.Dock")));
            this.linkExport.Enabled = ((bool)(resources.GetObject("linkExport.Enabled")));
            this.linkExport.Font = ((System.Drawing.Font)(resources.GetObject("linkExport.Font")));
            this.linkExport.Image = ((System.Drawing.Image)(resources.GetObject("linkExport.Image")));
            this.linkExport.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkExport.ImageAlign")));
            this.linkExport.ImageIndex = ((int)(resources.GetObject("linkExport.ImageIndex")));
            this.linkExport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkExport.ImeMode")));
            this.linkExport.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkExport.LinkArea")));
            this.linkExport.Location = ((System.Drawing.Point)(resources.GetObject("linkExport.Location")));
            this.linkExport.Name = "linkExport";
            this.linkExport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkExport.RightToLeft")));
            this.linkExport.Size = ((System.Drawing.Size)(resources.GetObject("linkExport.Size")));
            this.linkExport.TabIndex = ((int)(resources.GetObject("linkExport.TabIndex")));
            this.linkExport.TabStop = true;
            this.linkExport.Text = resources.GetString("linkExport.Text");
            this.linkExport.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkExport.TextAlign")));
            this.linkExport.Visible = ((bool)(resources.GetObject("linkExport.Visible")));
            this.linkExport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkExport_LinkClicked);
            // 
            // linkImport
            // 
            this.linkImport.AccessibleDescription = resources.GetString("linkImport.AccessibleDescription");
            this.linkImport.AccessibleName = resources.GetString("linkImport.AccessibleName");
            this.linkImport.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("linkImport.Anchor")));
            this.linkImport.AutoSize = ((bool)(resources.GetObject("linkImport.AutoSize")));
            this.linkImport.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("linkImport.Dock")));
            this.linkImport.Enabled = ((bool)(resources.GetObject("linkImport.Enabled")));
            this.linkImport.Font = ((System.Drawing.Font)(resources.GetObject("linkImport.Font")));
            this.linkImport.Image = ((System.Drawing.Image)(resources.GetObject("linkImport.Image")));
            this.linkImport.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkImport.ImageAlign")));
            this.linkImport.ImageIndex = ((int)(resources.GetObject("linkImport.ImageIndex")));
            this.linkImport.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("linkImport.ImeMode")));
            this.linkImport.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("linkImport.LinkArea")));
            this.linkImport.Location = ((System.Drawing.Point)(resources.GetObject("linkImport.Location")));
            this.linkImport.Name = "linkImport";
            this.linkImport.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("linkImport.RightToLeft")));
            this.linkImport.Size = ((System.Drawing.Size)(resources.GetObject("linkImport.Size")));
            this.linkImport.TabIndex = ((int)(resources.GetObject("linkImport.TabIndex")));
            this.linkImport.TabStop = true;
            this.linkImport.Text = resources.GetString("linkImport.Text");
            this.linkImport.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("linkImport.TextAlign")));
            this.linkImport.Visible = ((bool)(resources.GetObject("linkImport.Visible")));
            this.linkImport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkImport_LinkClicked);
            // 
            // bnDefault
            // 
            this.bnDefault.AccessibleDescription = resources.GetString("bnDefault.AccessibleDescription");
            this.bnDefault.AccessibleName = resources.GetString("bnDefault.AccessibleName");
            this.bnDefault.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bnDefault.Anchor")));
            this.bnDefault.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnDefault.BackgroundImage")));
            this.bnDefault.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bnDefault.Dock")));
            this.bnDefault.Enabled = ((bool)(resources.GetObject("bnDefault.Enabled")));
            this.bnDefault.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bnDefault.FlatStyle")));
            this.bnDefault.Font = ((System.Drawing.Font)(resources.GetObject("bnDefault.Font")));
            this.bnDefault.Image = ((System.Drawing.Image)(resources.GetObject("bnDefault.Image")));
            this.bnDefault.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDefault.ImageAlign")));
            this.bnDefault.ImageIndex = ((int)(resources.GetObject("bnDefault.ImageIndex")));
            this.bnDefault.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bnDefault.ImeMode")));
            this.bnDefault.Location = ((System.Drawing.Point)(resources.GetObject("bnDefault.Location")));
            this.bnDefault.Name = "bnDefault";
            this.bnDefault.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bnDefault.RightToLeft")));
            this.bnDefault.Size = ((System.Drawing.Size)(resources.GetObject("bnDefault.Size")));
            this.bnDefault.TabIndex = ((int)(resources.GetObject("bnDefault.TabIndex")));
            this.bnDefault.Text = resources.GetString("bnDefault.Text");
            this.bnDefault.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDefault.TextAlign")));
            this.bnDefault.Visible = ((bool)(resources.GetObject("bnDefault.Visible")));
            this.bnDefault.Click += new System.EventHandler(this.bnDefault_Click);
            // 
            // panel1
            // 
            this.panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
            this.panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
            this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
            this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
            this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.dataGridDesSet);
            this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
            this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
            this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
            this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
            this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
            this.panel1.Name = "panel1";
            this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
            this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
            this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
            this.panel1.Text = resources.GetString("panel1.Text");
            this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
            // 
            // dataGridDesSet
            // 
            this.dataGridDesSet.AccessibleDescription = resources.GetString("dataGridDesSet.AccessibleDescription");
            this.dataGridDesSet.AccessibleName = resources.GetString("dataGridDesSet.AccessibleName");
            this.dataGridDesSet.AllowSorting = false;
            this.dataGridDesSet.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("dataGridDesSet.Anchor")));
            this.dataGridDesSet.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dataGridDesSet.BackgroundImage")));
            this.dataGridDesSet.CaptionFont = ((System.Drawing.Font)(resources.GetObject("dataGridDesSet.CaptionFont")));
            this.dataGridDesSet.CaptionText = resources.GetString("dataGridDesSet.CaptionText");
            this.dataGridDesSet.CaptionVisible = false;
            this.dataGridDesSet.DataMember = "";
            this.dataGridDesSet.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("dataGridDesSet.Dock")));
            this.dataGridDesSet.Enabled = ((bool)(resources.GetObject("dataGridDesSet.Enabled")));
            this.dataGridDesSet.Font = ((System.Drawing.Font)(resources.GetObject("dataGridDesSet.Font")));
            this.dataGridDesSet.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridDesSet.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dataGridDesSet.ImeMode")));
            this.dataGridDesSet.Location = ((System.Drawing.Point)(resources.GetObject("dataGridDesSet.Location")));
            this.dataGridDesSet.Name = "dataGridDesSet";
            this.dataGridDesSet.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("dataGridDesSet.RightToLeft")));
            this.dataGridDesSet.Size = ((System.Drawing.Size)(resources.GetObject("dataGridDesSet.Size")));
            this.dataGridDesSet.TabIndex = ((int)(resources.GetObject("dataGridDesSet.TabIndex")));
            this.dataGridDesSet.Visible = ((bool)(resources.GetObject("dataGridDesSet.Visible")));
            this.dataGridDesSet.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridDesSet_MouseDown);
            this.dataGridDesSet.Paint += new System.Windows.Forms.PaintEventHandler(this.dataGridDesSet_Paint);
            // 
            // contextMenu_RightClick
            // 
            this.contextMenu_RightClick.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                    this.Delete});
            this.contextMenu_RightClick.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu_RightClick.RightToLeft")));
            // 
            // Delete
            // 
            this.Delete.Enabled = ((bool)(resources.GetObject("Delete.Enabled")));
            this.Delete.Index = 0;
            this.Delete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("Delete.Shortcut")));
            this.Delete.ShowShortcut = ((bool)(resources.GetObject("Delete.ShowShortcut")));
            this.Delete.Text = resources.GetString("Delete.Text");
            this.Delete.Visible = ((bool)(resources.GetObject("Delete.Visible")));
            this.Delete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // ImportFileDialog
            // 
            this.ImportFileDialog.Filter = resources.GetString("ImportFileDialog.Filter");
            this.ImportFileDialog.Title = resources.GetString("ImportFileDialog.Title");
            // 
            // ExportFileDialog
            // 
            this.ExportFileDialog.DefaultExt = "csv";
            this.ExportFileDialog.Filter = resources.GetString("ExportFileDialog.Filter");
            this.ExportFileDialog.Title = resources.GetString("ExportFileDialog.Title");
            // 
            // lbWarning
            // 
            this.lbWarning.AccessibleDescription = resources.GetString("lbWarning.AccessibleDescription");
            this.lbWarning.AccessibleName = resources.GetString("lbWarning.AccessibleName");
            this.lbWarning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbWarning.Anchor")));
            this.lbWarning.AutoSize = ((bool)(resources.GetObject("lbWarning.AutoSize")));
            this.lbWarning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbWarning.Dock")));
            this.lbWarning.Enabled = ((bool)(resources.GetObject("lbWarning.Enabled")));
            this.lbWarning.Font = ((System.Drawing.Font)(resources.GetObject("lbWarning.Font")));
            this.lbWarning.Image = ((System.Drawing.Image)(resources.GetObject("lbWarning.Image")));
            this.lbWarning.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbWarning.ImageAlign")));
            this.lbWarning.ImageIndex = ((int)(resources.GetObject("lbWarning.ImageIndex")));
            this.lbWarning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbWarning.ImeMode")));
            this.lbWarning.Location = ((System.Drawing.Point)(resources.GetObject("lbWarning.Location")));
            this.lbWarning.Name = "lbWarning";
            this.lbWarning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbWarning.RightToLeft")));
            this.lbWarning.Size = ((System.Drawing.Size)(resources.GetObject("lbWarning.Size")));
            this.lbWarning.TabIndex = ((int)(resources.GetObject("lbWarning.TabIndex")));
            this.lbWarning.Text = resources.GetString("lbWarning.Text");
            this.lbWarning.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbWarning.TextAlign")));
            this.lbWarning.Visible = ((bool)(resources.GetObject("lbWarning.Visible")));
            // 
            // lbListReg
            // 
            this.lbListReg.AccessibleDescription = resources.GetString("lbListReg.AccessibleDescription");
            this.lbListReg.AccessibleName = resources.GetString("lbListReg.AccessibleName");
            this.lbListReg.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lbListReg.Anchor")));
            this.lbListReg.AutoSize = ((bool)(resources.GetObject("lbListReg.AutoSize")));
            this.lbListReg.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lbListReg.Dock")));
            this.lbListReg.Enabled = ((bool)(resources.GetObject("lbListReg.Enabled")));
            this.lbListReg.Font = ((System.Drawing.Font)(resources.GetObject("lbListReg.Font")));
            this.lbListReg.Image = ((System.Drawing.Image)(resources.GetObject("lbListReg.Image")));
            this.lbListReg.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbListReg.ImageAlign")));
            this.lbListReg.ImageIndex = ((int)(resources.GetObject("lbListReg.ImageIndex")));
            this.lbListReg.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lbListReg.ImeMode")));
            this.lbListReg.Location = ((System.Drawing.Point)(resources.GetObject("lbListReg.Location")));
            this.lbListReg.Name = "lbListReg";
            this.lbListReg.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lbListReg.RightToLeft")));
            this.lbListReg.Size = ((System.Drawing.Size)(resources.GetObject("lbListReg.Size")));
            this.lbListReg.TabIndex = ((int)(resources.GetObject("lbListReg.TabIndex")));
            this.lbListReg.Text = resources.GetString("lbListReg.Text");
            this.lbListReg.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lbListReg.TextAlign")));
            this.lbListReg.Visible = ((bool)(resources.GetObject("lbListReg.Visible")));
            // 
            // MachineLANControlHGP
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.lbListReg);
            this.Controls.Add(this.lbWarning);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bnDefault);
            this.Controls.Add(this.linkExport);
            this.Controls.Add(this.linkImport);
            this.Controls.Add(this.cbListReg);
            this.Controls.Add(this.cbSeries);
            this.Controls.Add(this.lbSeries);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "MachineLANControlHGP";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridDesSet)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region DoDataExchange
        /// <summary>
        /// Loads (bSave false) or saves (bSave true) the page. Returns 0, or 0xffffffff when a save
        /// fails validation outside summary mode so the caller can refuse it.
        /// </summary>
        public override uint DoDataExchange(bool bSave)
        {
            // Headers are re-read first because both grid builders name their columns with them.
            InitDataGridTitleHeader();

            // The two combo entries map to the stored values "0" and "1".
            DDX_Combo(bSave, "cbSeries", 
                      String.Format("[node],{0}", "model"), 
                      new string[]{ "0", "1" });
            DDX_Check(bSave, cbListReg, String.Format("[node],{0}", "ListReg"));
            // The branch follows the ListReg value after DDX_Check has exchanged it: "1" selects
            // list mode with ID, IP and port per row.
            if (m_api[String.Format("[node],{0}", "ListReg")].ToString() == "1")
            {// ID-IP,Port指定
                if (!bSave)
                {
                    // On load the grid is rebuilt before filling. Setting cbListReg.Checked
                    // afterwards raises cbListReg_CheckedChanged whenever the value changes, which
                    // rebuilds the grid once more.
                    InitEnabledDataGrid();
                }
                cbListReg.Checked = true;
                linkExport.Enabled = true;
                linkImport.Enabled = true;
            }
            else
            {// IP,Port指定
                if (!bSave)
                {
                    InitDisabledDataGrid();
                }
                cbListReg.Checked = false;
                linkExport.Enabled = false;
                linkImport.Enabled = false;
            }

            if (!bSave)
            {
                // Clearing both flags makes the next fill read m_api rather than lists cached from
                // an earlier exchange.
                bFirstLoad_Enable = false;
                bFirstLoad_Disable = false;
            }

            bool bValidate = SetDataGrid(bSave); 
            // In summary mode a failed validation is ignored, so building a summary never blocks.
            if (!m_IsSummary)
            {// サマリ探索ではない
                if (bSave && !bValidate)
                {
                    return 0xffffffff; 
                }
            }
            return 0;
        }

        private void InitDataGridTitleHeader()
        {
            // These texts become the column names, so they must be set before InitEnabledDataGrid
            // or InitDisabledDataGrid runs.
            colID = rm.GetString("ID");
            colIPAddress = rm.GetString("IPAddr");
            colPortNo = rm.GetString("PortNo");
        }

        /// <summary>
        /// Builds the list-mode table with ID, IP and port columns, binds it with new rows and
        /// deletion allowed, attaches the Delete context menu and hooks the range check.
        /// </summary>
        private void InitEnabledDataGrid()
        {
            // ***** DataGridTextBoxColumn *****
            DataGridTextBoxColumn[] dataGridCols = null;
            // ***** Columns *****
            DataColumn[] dataGridCol = null;
            // ***** Columnsのデフォルト値および表示順 *****
            string[] dataGridRow = null;

            dataGridCols = new DataGridTextBoxColumn[]{
                              new DataGridTextBoxColumn(), new DataGridTextBoxColumn(), new DataGridTextBoxColumn()};

            dataGridCol = new DataColumn[3]
            {
                new DataColumn(colID, typeof(string)),
                new DataColumn(colIPAddress, typeof(string)),
                new DataColumn(colPortNo, typeof(string))
            };
            dataGridRow = new string[3]
            {
                "0", "000.000.000.000", "8501"
            };

            for (int i = 0; i < dataGridRow.Length; i++)
            {
                dataGridCol[i].DefaultValue = dataGridRow[i];
            }

            for (int i = 0; i < dataGridCols.Length; i++)
            {
                // Setting MappingName equal to the column name binds each style to the table
                // column of the same localized name.
                dataGridCols[i].MappingName = dataGridCols[i].HeaderText = dataGridCol[i].ColumnName;
            }

            DataTable table = new DataTable();
            table.Columns.AddRange(dataGridCol);

			#region 各列の最小幅を求める
            Graphics g = this.CreateGraphics();
            Font font = new Font(Font.Name, Font.Size);
            for (int i = 0; i < dataGridCols.Length; i++)
            {
                SizeF headerSize = g.MeasureString(dataGridCols[i].HeaderText, font);
            }
            font.Dispose();
            g.Dispose();
			#endregion

            // The widths add up to 257, the total that the width-changed handlers keep.
            dataGridCols[0].Width = 47;
            dataGridCols[1].Width = 125;
            dataGridCols[2].Width = 85;

            // Only the ID and IP columns report width changes; the port column is the one that
            // absorbs the difference.
            dataGridCols[0].WidthChanged += new EventHandler(DataGrid_IDWidthChanged);
            dataGridCols[1].WidthChanged += new EventHandler(DataGrid_IPAddrWidthChanged);

            DataGridTableStyle tabStyle = new DataGridTableStyle();
            tabStyle.GridColumnStyles.Clear();
			tabStyle.AllowSorting = false;
            tabStyle.GridColumnStyles.AddRange(dataGridCols);
            dataGridDesSet.TableStyles.Clear();
            dataGridDesSet.TableStyles.Add(tabStyle);

            dataGridDesSet.DataSource = table;
            // The currency manager's list is the DataView the grid edits through; its flags
            // control the new-row line and row deletion.
            CurrencyManager manager = (CurrencyManager)dataGridDesSet.BindingContext[dataGridDesSet.DataSource,
                                                                                     dataGridDesSet.DataMember];
            DataView tableView = (DataView)manager.List;
            tableView.AllowNew = true;
            tableView.AllowDelete = true;

            Delete.Text = rm.GetString("DEL");
            dataGridDesSet.ContextMenu = contextMenu_RightClick;

            // The handler belongs to this DataTable only; any replacement table, such as the copy
            // made when pasting, must be hooked again.
            table.ColumnChanging += new DataColumnChangeEventHandler(DataGrid_ColumnChanging);
        }

        /// <summary>
        /// Builds the single-mode table: IP and port columns plus a read-only third column named "
        /// ", with no new-row line, no deletion and no context menu, so the grid holds exactly the
        /// one row UpdateListView adds.
        /// </summary>
        private void InitDisabledDataGrid()
        {
            // ***** DataGridTextBoxColumn *****
            DataGridTextBoxColumn[] dataGridCols = null;
            // ***** Columns *****
            DataColumn[] dataGridCol = null;
            // ***** Columnsのデフォルト値および表示順 *****
            string[] dataGridRow = null;

            dataGridCols = new DataGridTextBoxColumn[]{
                              new DataGridTextBoxColumn(), new DataGridTextBoxColumn(), new DataGridTextBoxColumn()};

            dataGridCol = new DataColumn[3]
            {
                new DataColumn(colIPAddress, typeof(string)),
                new DataColumn(colPortNo, typeof(string)),
                new DataColumn(" ", typeof(string))
            };
            dataGridRow = new string[3]
            {
                "000.000.000.000", "8501", ""
            };

            for (int i = 0; i < dataGridRow.Length; i++)
            {
                dataGridCol[i].DefaultValue = dataGridRow[i];
            }

            for (int i = 0; i < dataGridCols.Length; i++)
            {
                dataGridCols[i].MappingName = dataGridCols[i].HeaderText = dataGridCol[i].ColumnName;
                if (i == 2)
                {
                    dataGridCols[i].ReadOnly = true;
                }
            }

            DataTable table = new DataTable();
            table.Columns.AddRange(dataGridCol);

            #region 各列の最小幅を求める
            Graphics g = this.CreateGraphics();
            Font font = new Font(Font.Name, Font.Size);
            for (int i = 0; i < dataGridCols.Length; i++)
            {
                SizeF headerSize = g.MeasureString(dataGridCols[i].HeaderText, font);
            }
            font.Dispose();
            g.Dispose();
            #endregion

            // 125 + 85 + 47 again totals 257, with the blank column last so it can absorb width
            // changes.
            dataGridCols[0].Width = 125;
            dataGridCols[1].Width = 85;
            dataGridCols[2].Width = 47;

            // DataGrid_IPAddrWidthChanged checks column 0 here because cbListReg is unchecked in
            // this mode.
            dataGridCols[0].WidthChanged += new EventHandler(DataGrid_IPAddrWidthChanged);
            dataGridCols[1].WidthChanged += new EventHandler(DataGrid_PortNoWidthChanged);

            DataGridTableStyle tabStyle = new DataGridTableStyle();
            tabStyle.GridColumnStyles.Clear();
            tabStyle.AllowSorting = false;
            tabStyle.GridColumnStyles.AddRange(dataGridCols);
            dataGridDesSet.TableStyles.Clear();
            dataGridDesSet.TableStyles.Add(tabStyle);

            dataGridDesSet.DataSource = table;
            CurrencyManager manager = (CurrencyManager)dataGridDesSet.BindingContext[dataGridDesSet.DataSource,
                                                                                     dataGridDesSet.DataMember];
            DataView tableView = (DataView)manager.List;
            tableView.AllowNew = false;
            tableView.AllowDelete = false;
            
            dataGridDesSet.ContextMenu = null;

            table.ColumnChanging += new DataColumnChangeEventHandler(DataGrid_ColumnChanging);
        }

        private int GetRowCount()
        {
            // Requires the grid to be bound to a DataTable; counts that table's rows.
            DataTable table = (DataTable)dataGridDesSet.DataSource;
            return (table.Rows.Count);
        }

        public override void AddSummary(string strTitle, string strValue)
        {
            // An unchecked list-registration checkbox adds nothing to the summary.
            if (strTitle == cbListReg.Text && strValue == "OFF")
            {// リストへの登録
                return;
            }

            if (m_strSummary.Length > 0)
            {
                m_strSummary += ",";
            }
            string title = strTitle;
            if (m_TitleTbl[strTitle] != null)
            {
                title = m_TitleTbl[strTitle].ToString();
            }
            m_strSummary += (title + "=" + strValue);
            if (m_FooterTbl[strTitle] != null)
            {
                m_strSummary += m_FooterTbl[strTitle].ToString();
            }
        }

        // DataGridに値を設定する
        private bool SetDataGrid(bool bSave)
        {
            // Dispatches on the checkbox to the list or single-mode filler and passes its
            // validation result back to DoDataExchange.
            bool bValidate = false;
            if (cbListReg.Checked)
            {// ID-IP,Port指定
                bValidate = SetDataGridItems_Enable(bSave);

                if (!bSave && m_IsSummary)
                {// ロード サマリ探索
                    // During a summary load the list's IDs are collected into m_uiID.
                    InitID();
                }
            }
            else
            {// IP,Port指定
                bValidate = SetDataGridItems_Disable(bSave);

                if (!bSave && m_IsSummary)
                {// ロード サマリ探索
                    m_TitleTbl["ipaddress"] = colIPAddress;
                    m_TitleTbl["portno"] = colPortNo;
                    string ipNum = null;
                    CheckValueRange(1, m_Item.sIPAddress, ref ipNum);
                    string portno = m_Item.uiPortNo.ToString();
                    AddSummary("ipaddress", ipNum);
                    AddSummary("portno", portno);
                }
            }

            return bValidate;
        }

        /// <summary>
        /// List mode. Save validates the grid and encodes it into m_api; load parses m_api once
        /// into m_ListView and otherwise redisplays the cached list. Returns false when validation
        /// fails or parsing throws.
        /// </summary>
        private bool SetDataGridItems_Enable(bool bSave)
        {
            try
            {
                string strID, strIP, strPortNo;
                int iListCnt;

                if (bSave)
                {
                    // Save rejects an empty list, more than 64 rows and duplicate IDs, each with a
                    // message box.
                    iListCnt = GetRowCount();

                    if (iListCnt == 0) 
                    {
                        string sMessage = rm.GetString("ONE_SET");
                        MessageBox.Show(this, sMessage, rm.GetString("ERROR"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    if (iListCnt > 64)
                    {
                        string sMessage = rm.GetString("Too_Much_Setting");
                        sMessage += "\n" + rm.GetString("DEL_FIT");
                        // The message receives the surplus count: 70 rows give 6 rows to delete.
                        sMessage = string.Format(sMessage, iListCnt - 64);
                        MessageBox.Show(this, sMessage, rm.GetString("ERROR"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // SameIDExisted returns the repeated ID, or -1 when every ID is unique.
                    int iSameID = SameIDExisted(iListCnt);
                    if (iSameID != -1)
                    {
                        string sMessage = rm.GetString("ID_IDENTIFY");
                        sMessage = string.Format(sMessage, iSameID);
                        MessageBox.Show(this, sMessage, rm.GetString("WARN"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    // The count is kept two digits wide: 7 rows store "07", 12 rows store "12".
                    if (iListCnt < 10)
                    {
                        m_api[String.Format("[node],{0}", "CustomCnt")] = "0" + iListCnt.ToString();
                    }
                    else
                    {
                        m_api[String.Format("[node],{0}", "CustomCnt")] = iListCnt.ToString();
                    }

                    string strPort = "00000"; // ポート番号変換用

                    string strLine = null; // 一行分のデータ
                    for (int iCount = 0; iCount < iListCnt; iCount++)
                    {
                        int iIndex = 0; // グリッド列インデックス

                        // ID
                        strID = dataGridDesSet[iCount, iIndex].ToString();
                        IDConverter(ref strID, true);
                        if (strLine == null)
                        {
                            strLine = strID;
                        }
                        else
                        {
                            strLine = strLine + "," + strID;
                        }

                        // IPアドレス
                        strIP = dataGridDesSet[iCount, iIndex + 1].ToString();
                        // The first row is also stored in decimal under IPAddress and PortNo,
                        // before the conversion to hex.
                        if (iCount == 0)
                        {
                            m_api[String.Format("[node],{0}", "IPAddress")] = strIP;
                        }
                        IPConverter(ref strIP, true);
                        strLine = strLine + "," + strIP;

                        // ポート番号
                        strPortNo = dataGridDesSet[iCount, iIndex + 2].ToString();
                        // Pads the port to five digits from "00000": "8501" becomes "08501";
                        // PortConverter then parses it back to a number.
                        if (strPortNo.Length < 5)
                        {
                            strPortNo = strPort.Substring(0, 5 - strPortNo.Length) + strPortNo;
                        }
                        if (iCount == 0)
                        {
                            m_api[String.Format("[node],{0}", "PortNo")] = strPortNo;
                        }
                        PortConverter(ref strPortNo, true);
                        strLine = strLine + "," + strPortNo;

                        // Every sixteenth entry closes a line: iCount 15 writes C0, 31 writes C1,
                        // 47 writes C2 and 63 writes C3.
                        if ((iCount + 1) % 16 == 0) // 行の終わり
                        {
                            int i = iCount / 16;
                            // C列にセット
                            string strColumn = "C" + i.ToString();
                            m_api[String.Format("[node],{0}", strColumn)] = strLine;
                            // 再初期化
                            strLine = null;
                        }
                    }

                    // IPアドレスリスト個数に対して、RstFileのリストの数が足りない場合にフィルさせる。
                    for (int iCount = iListCnt; iCount < 64; iCount++)
                    {
                        if (strLine == null)
                        {
                            strLine = "--,--------,----";
                        }
                        else
                        {
                            strLine += ",--,--------,----";
                        }
                        if ((iCount + 1) % 16 == 0)         // 行の終わり
                        {
                            int i = iCount / 16;
                            // C列にセット
                            string strColumn = "C" + i.ToString();
                            m_api[String.Format("[node],{0}", strColumn)] = strLine;
                            // 再初期化
                            strLine = null;
                        }
                    }
                }
                else
                {
                    // First load: read the count, then parse up to that many entries from the C
                    // lines.
                    if (!bFirstLoad_Enable)
                    {
                        // ID-IP,Port指定 - ID数
                        uint uiListNum = uint.Parse(m_api[String.Format("[node],{0}", "CustomCnt")].ToString());

                        // A stored count above 64 is capped at 64; zero falls back to a single
                        // default entry.
                        if (uiListNum > 64)
                        {
                            uiListNum = 64;
                        }
                        if (uiListNum == 0)
                        {
                            Set_m_ListView();
                        }
                        else
                        {
                            string strGetData = null;  // .rstフォーマットから読んだ文字列を入れる為の作業領域。

                            m_ListView.Clear();

                            for (uint i = 0; i < uiListNum; i++)
                            {
                                // A new C line is fetched at each multiple of 16: i 0 reads C0, 16
                                // reads C1, and so on.
                                if (i % 16 == 0)
                                {
                                    uint n = i / 16;
                                    string strColumn = "C" + n.ToString();
                                    strGetData = m_api[String.Format("[node],{0}", strColumn)].ToString();
                                }

                                // ID
                                int iStrIndex = strGetData.IndexOf(",");
                                // With no comma left the rest of this line is skipped: i becomes
                                // the last index of its block, so after i++ the loop fetches the
                                // next line; i 20 becomes 31 and the next pass reads C2.
                                if (iStrIndex == -1)
                                {
                                    i = (i / 16 + 1) * 16 - 1;
                                    continue;
                                }
                                
                                string strGetID = strGetData.Substring(0, iStrIndex);
                                if (!IDConverter(ref strGetID, false))
                                {
                                    // An unreadable ID such as "--" skips the whole entry: 15
                                    // characters past the comma cover ",XXXXXXXX,XXXX," and land
                                    // on the next entry's ID.
                                    if ((i + 1) % 16 != 0) strGetData = strGetData.Substring(iStrIndex + 15);
                                    continue;
                                }
                                ListItem Item;
                                Item.uiID = uint.Parse(strGetID);

                                // strGetData now starts at the IP field.
                                strGetData = strGetData.Substring(iStrIndex + 1);           // ","

                                #region IPアドレス
                                iStrIndex = strGetData.IndexOf(",");
                                if (iStrIndex == -1)
                                {
                                    i = (i / 16 + 1) * 16 - 1;
                                    continue;
                                }

                                string strGetIP = strGetData.Substring(0, iStrIndex);
                                if (!IPConverter(ref strGetIP, false))
                                {
                                    // An unreadable IP skips ",XXXX," (6 characters) to reach the
                                    // next entry's ID, unless this is the block's last entry.
                                    if ((i + 1) % 16 != 0) strGetData = strGetData.Substring(iStrIndex + 6);
                                    continue;
                                }
                                Item.sIPAddress = strGetIP;
                                strGetData = strGetData.Substring(iStrIndex + 1);           // ","がある時も読み飛ばす
                                #endregion

                                #region Port
                                iStrIndex = strGetData.IndexOf(",");

                                string strGetPort;
                                // The port is the text up to the next comma, or the rest of the
                                // line when none is left; for an entry inside a block a missing
                                // comma also moves i to the block's end.
                                if ((i + 1) % 16 != 0)
                                {
                                    if (iStrIndex == -1)
                                    {
                                        i = (i / 16 + 1) * 16 - 1;
                                        strGetPort = strGetData.Substring(0);
                                    }
                                    else
                                    {
                                        strGetPort = strGetData.Substring(0, iStrIndex);
                                    }
                                }
                                else
                                {
                                    if (iStrIndex == -1)
                                    {
                                        strGetPort = strGetData.Substring(0);
                                    }
                                    else
                                    {
                                        strGetPort = strGetData.Substring(0, iStrIndex);
                                    }
                                }
                                if (!PortConverter(ref strGetPort, false))
                                {
                                    // After a bad port the remainder still advances past the comma
                                    // so the next entry starts at its ID.
                                    if ((i + 1) % 16 != 0 && iStrIndex != -1) strGetData = strGetData.Substring(iStrIndex + 1);
                                    continue;
                                }
                                Item.uiPortNo = uint.Parse(strGetPort);
                                if ((i + 1) % 16 != 0 && iStrIndex != -1) strGetData = strGetData.Substring(iStrIndex + 1);	// ","がある時も読み飛ばす
                                #endregion

                                #region check validate setting
                                // Entries that fail the range check are dropped without a message.
                                if (CheckValidateSetting(Item))
                                {
                                    m_ListView.Add(Item);
                                }
                                #endregion
                            }
                        }

                        // If nothing valid was found the list gets one default entry, so the grid
                        // never starts empty.
                        if (m_ListView.Count == 0)
                        {
                            Set_m_ListView();
                        }
                        UpdateListView(true);
                        bFirstLoad_Enable = true;
                    }
                    else
                    {
                        UpdateListView(true);
                        // A cached list longer than 64 rows is shown with a warning but not
                        // blocked; the limit is enforced at save time.
                        if (GetRowCount() > 64)
                        {
                            string sMessage = rm.GetString("Too_Much_Setting");
                            MessageBox.Show(this, sMessage, rm.GetString("WARN"),
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                }

                return true;
            }
            catch
            {
                // A parsing exception reports failure, so a broken save is refused.
                return false;
            }
        }

        /// <summary>
        /// Single mode. Save stores the one row's IP and port in decimal and as the first hex entry
        /// of C0 with placeholders filling all 64 slots; load reads IPAddress and PortNo and falls
        /// back to defaults when they are out of range.
        /// </summary>
        private bool SetDataGridItems_Disable(bool bSave)
        {
            try
            {
                string strIP, strPortNo;
                int iListCnt;

                if (bSave)
                {
                    iListCnt = GetRowCount();
                    if (iListCnt == 0)
                    {
                        string sMessage = rm.GetString("ONE_SET");
                        MessageBox.Show(this, sMessage, rm.GetString("ERROR"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    // The count is stored as "0" followed by the row count, e.g. "01" for one row.
                    m_api[String.Format("[node],{0}", "CustomCnt")] = "0" + iListCnt.ToString(); // custom、GPの設定個数
                    string strPort = "00000"; // ポート番号変換用

                    // Only row 0 is read; the table holds one row in this mode.
                    strIP = dataGridDesSet[0, 0].ToString();
                    m_api[String.Format("[node],{0}", "IPAddress")] = strIP;
                    IPConverter(ref strIP, true);

                    strPortNo = dataGridDesSet[0, 1].ToString();
                    if (strPortNo.Length < 5)
                    {
                        strPortNo = strPort.Substring(0, 5 - strPortNo.Length) + strPortNo;
                    }
                    m_api[String.Format("[node],{0}", "PortNo")] = strPortNo;
                    PortConverter(ref strPortNo, true);

                    // The single entry always carries ID "00" and is followed by 15 placeholders,
                    // giving the same 16-per-line layout as list mode.
                    string strLine = "00," + strIP + "," + strPortNo;

                    // リストが16個に満たない時に
                    // リストの一覧が作られるRst領域のを埋める
                    for (int x = 1; x < 16; x++)
                    {
                        strLine += ",--,--------,----";
                    }
                    m_api[String.Format("[node],{0}", "C0")] = strLine;

                    // C1 to C3 hold 16 placeholders each, so no entries from an earlier list
                    // remain stored.
                    for (int i = 1; i < 4; i++)
                    {
                        string strColumn = "C";
                        strColumn += i.ToString();
                        strLine = "--,--------,----";
                        for (int x = 1; x < 16; x++)
                        {
                            strLine += ",--,--------,----";
                        }
                        m_api[String.Format("[node],{0}", strColumn)] = strLine;
                    }
                }
                else
                {
                    if (!bFirstLoad_Disable)
                    {
                        ListItem Item;
                        Item.uiID = 0;
                        // A port that does not parse stays 0, which fails validation below.
                        uint.TryParse(m_api[String.Format("[node],{0}", "PortNo")].ToString(), out Item.uiPortNo);
                        // A stored address that fails CheckValidateSetting, or a port outside
                        // 1024..65535, resets m_Item to the defaults.
                        Item.sIPAddress = m_api[String.Format("[node],{0}", "IPAddress")].ToString();
                        if (CheckValidateSetting(Item))
                        {
                            m_Item = Item;
                        }
                        else
                        {
                            Set_m_Item();
                        }

                        UpdateListView(false);
                        bFirstLoad_Disable = true;
                    }
                    else
                    {
                        UpdateListView(false);
                    }
                }

                return true;
            }
            catch
            {
                // Any exception, such as a non-numeric cell during save, reports failure.
                return false;
            }
        }

        /// <summary>
        /// Converts an ID between decimal text (grid) and two hex digits (stored): on save "10"
        /// gives "0A", on load "0A" gives "10". Returns false when parsing throws, e.g. for the
        /// placeholder "--".
        /// </summary>
        private bool IDConverter(ref string strID, bool bSave)
        {
            uint nID;
            bool HasID;

            try
            {
                if (bSave)
                {
                    nID = uint.Parse(strID);
                    // Only the low byte survives the two-digit conversion.
                    strID = ChangetoHexString(nID, 2);
                }
                else
                {
                    strID = Convert.ToUInt32(strID, 16).ToString();
                }

                HasID = true;
            }
            catch
            {
                HasID = false;
            }
            return HasID;
        }

        private bool IPConverter(ref string strIP, bool bSave)
        {
            uint[] iIPSep;
            try
            {
                string strIPBuilder = null;

                if (bSave)
                {
                    #region IPAddress --> HexString.
                    iIPSep = new uint[4];
                    string strOctet = null;
                    string strWork = strIP;

                    for (uint i = 0; i < 4; i++)
                    {
                        if (i == 3)
                        {
                            // The fourth part is the remaining text; anything non-numeric left
                            // there makes uint.Parse throw, which the catch turns into false.
                            iIPSep[i] = uint.Parse(strWork);
                        }
                        else
                        {
                            int iSplitPos = strWork.IndexOf(".");
                            if (iSplitPos == -1)
                            {
                                return false;
                            }
                            strOctet = strWork.Substring(0, iSplitPos);
                            iIPSep[i] = uint.Parse(strOctet);
                            strWork = strWork.Substring(iSplitPos + 1);
                        }

                        strIPBuilder += ChangetoHexString(iIPSep[i], 2);
                    }
                    #endregion
                }
                else
                {// HexString --> IPAddress
                    // The length test alone lets "--------" through; the hex parse then throws and
                    // the catch returns false.
                    if (strIP.Length != 8)
                    {
                        return false;
                    }

                    strIPBuilder = Convert.ToUInt32(strIP.Substring(0, 2), 16).ToString();

                    strIPBuilder += ".";
                    strIPBuilder += Convert.ToUInt32(strIP.Substring(2, 2), 16).ToString();
                    strIPBuilder += ".";
                    strIPBuilder += Convert.ToUInt32(strIP.Substring(4, 2), 16).ToString();
                    strIPBuilder += ".";
                    strIPBuilder += Convert.ToUInt32(strIP.Substring(6, 2), 16).ToString();
                }
                strIP = strIPBuilder;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Converts a port between decimal and four hex digits: on save "08501" gives "2135", on
        /// load "2135" gives "8501"; a placeholder "----" makes it return false.
        /// </summary>
        private bool PortConverter(ref string strPortNo, bool bSave)
        {
            uint nPort;
            bool HasPort;
            try
            {
                if (bSave)
                {
                    nPort = uint.Parse(strPortNo);
                    strPortNo = ChangetoHexString(nPort, 4);
                }
                else
                {
                    strPortNo = Convert.ToUInt32(strPortNo, 16).ToString();
                }

                HasPort = true;
            }
            catch
            {
                HasPort = false;
            }
            return HasPort;
        }

        /// <summary>
        /// Formats the low uiNum nibbles (1 to 4) of uicode as upper-case hex digits, dropping
        /// higher bits: 300 with two digits gives "2C". Any other uiNum yields null.
        /// </summary>
        private string ChangetoHexString(uint uicode, uint uiNum)
        {
            string strHexValue = null;
            string strBase = "0123456789ABCDEF";
            char[] cShiftBin = strBase.ToCharArray();

            if (uiNum == 4)
            {
                strHexValue = cShiftBin[(uicode & 0xF000) >> 12].ToString();
                strHexValue += cShiftBin[(uicode & 0x0F00) >> 8].ToString();
                strHexValue += cShiftBin[(uicode & 0x00F0) >> 4].ToString();
                strHexValue += cShiftBin[uicode & 0x000F].ToString();
            }
            else if (uiNum == 3)
            {
                strHexValue = cShiftBin[(uicode & 0x0F00) >> 8].ToString();
                strHexValue += cShiftBin[(uicode & 0x00F0) >> 4].ToString();
                strHexValue += cShiftBin[uicode & 0x000F].ToString();
            }
            else if (uiNum == 2)
            {
                strHexValue = cShiftBin[(uicode & 0x00F0) >> 4].ToString();
                strHexValue += cShiftBin[uicode & 0x000F].ToString();
            }
            else if (uiNum == 1)
            {
                strHexValue = cShiftBin[uicode & 0x000F].ToString();
            }
            else
            {
                return null;
            }

            return strHexValue;
        }

        /// <summary>
        /// ID値を保持する配列を作成
        /// </summary>
        private void InitID()
        {
            // The list is rebuilt from scratch on each call.
            m_uiID.Clear();
            if (m_ListView.Count == 0)
            {
                return;
            }

            for (int i = 0; i < m_ListView.Count; i++)
            {
                m_uiID.Add(((ListItem)m_ListView[i]).uiID);
            }
        }

        public bool Set_m_ListView()
        {
            DataTable table = (DataTable)dataGridDesSet.DataSource;
            table.Clear();
            m_ListView.Clear();
            ListItem Item;
            Item.uiID = 0;
            Item.sIPAddress = "000.000.000.000";
            Item.uiPortNo = 8501;
            m_ListView.Add(Item);

            return true;
        }

        public bool Set_m_Item()
        {
            DataTable table = (DataTable)dataGridDesSet.DataSource;
            table.Clear();
            m_Item.uiID = 0;
            m_Item.sIPAddress = "000.000.000.000";
            m_Item.uiPortNo = 8501;

            return true;
        }

        /// <summary>
        /// Accepts an ID up to 255, an address of four dotted parts each up to 255, and a port from
        /// 1024 to 65535. "10.0.0" fails for lack of a third dot; non-numeric parts make uint.Parse
        /// throw to the caller.
        /// </summary>
        private bool CheckValidateSetting(ListItem Item)
        {
            // ID
            uint ID = Item.uiID;
            if (ID < 0 || 255 < ID)
            {
                return false;
            }

            // IPAddress
            uint[] iIPSep = new uint[4];
            string strOctet = null;
            string strIP = Item.sIPAddress;
            for (uint i = 0; i < 4; i++)
            {
                if (i == 3)
                {
                    iIPSep[i] = uint.Parse(strIP);
                }
                else
                {
                    int iSplitPos = strIP.IndexOf(".");
                    if (iSplitPos == -1)
                    {
                        return false;
                    }
                    strOctet = strIP.Substring(0, iSplitPos);
                    iIPSep[i] = uint.Parse(strOctet);
                    strIP = strIP.Substring(iSplitPos + 1);
                }

                if (iIPSep[i] < 0 || 255 < iIPSep[i])
                {
                    return false;
                }
            }

            // Port
            uint PortNo = Item.uiPortNo;
            if (PortNo < 1024 || 65535 < PortNo)
            {
                return false;
            }

            return true;            // 設定がすべてあっている
        }

        /// <summary>
        /// Compares every pair of rows by numeric ID, so "7" and "007" collide, and returns the
        /// first repeated ID or -1; cells must hold numbers or uint.Parse throws.
        /// </summary>
        private int SameIDExisted(int iListCnt)
        {
            uint num1 = 0;
            uint num2 = 0;
            for (int i = 0; i < iListCnt; i++)
            {
                num1 = uint.Parse(dataGridDesSet[i, 0].ToString());
                for (int j = i + 1; j < iListCnt; j++)
                {
                    num2 = uint.Parse(dataGridDesSet[j, 0].ToString());
                    if (num1 == num2)
                    {
                        return (int)num1;
                    }
                }
            }
            return -1;
        }

        private void UpdateListView(bool bChecked)
        {
            // The table is emptied and refilled, so the grid always mirrors m_ListView or m_Item.
            DataTable table = (DataTable)dataGridDesSet.DataSource;
            table.Clear();
            
            if (bChecked)
            {
                for (int i = 0; i < m_ListView.Count; i++)
                {
                    // Each row is added empty and then filled through the grid's indexer at the
                    // same row position.
                    DataRow newRow = table.NewRow();
                    table.Rows.Add(newRow);
                    dataGridDesSet[i, 0] = ((ListItem)m_ListView[i]).uiID.ToString();
                    dataGridDesSet[i, 1] = ((ListItem)m_ListView[i]).sIPAddress;
                    dataGridDesSet[i, 2] = ((ListItem)m_ListView[i]).uiPortNo.ToString();
                }
            }
            else
            {
                #region ID - IP, PortNo
                DataRow newRow = table.NewRow();
                // Mono's DataGrid fails on the first row of a list that allows no new rows, so
                // the row is added unbound.
                dataGridDesSet.DataSource = null;
                table.Rows.Add(newRow);
                dataGridDesSet.DataSource = table;

                dataGridDesSet[0, 0] = m_Item.sIPAddress;
                dataGridDesSet[0, 1] = m_Item.uiPortNo.ToString();
                #endregion
            }

            dataGridDesSet.DataSource = table;
        }

        #endregion

        #region EventHandler
        /// <summary>
        /// Before rebuilding, the values shown in the old layout are saved so switching back
        /// restores them.
        /// </summary>
        private void cbListReg_CheckedChanged(object sender, System.EventArgs e)
        {
            // Old column styles, and the width handlers attached to them, are dropped before the
            // other layout is built.
            dataGridDesSet.TableStyles.Clear();

            if (cbListReg.Checked)
            {// IP,Port指定　→　ID-IP,Port指定
                // A port of 0 means m_Item was never filled, so the single-mode cells are not
                // read.
                if (m_Item.uiPortNo != 0)
                {
                    m_Item.sIPAddress = dataGridDesSet[0, 0].ToString();
                    m_Item.uiPortNo = uint.Parse(dataGridDesSet[0, 1].ToString());
                }

                linkExport.Enabled = true;
                linkImport.Enabled = true;
                InitEnabledDataGrid();
                // With bFirstLoad_Enable still false this parses m_api; otherwise it redisplays
                // m_ListView as last captured.
                SetDataGridItems_Enable(false);
            }
            else
            {// ID-IP,Port指定　→　IP,Port指定
                #region set m_ListView
                // Captures every list row into m_ListView so switching back shows the same rows;
                // cells are parsed as numbers here.
                m_ListView.Clear();
                for (int i = 0; i < GetRowCount(); i++)
                {
                    ListItem Item;
                    Item.uiID = uint.Parse(dataGridDesSet[i, 0].ToString());
                    Item.sIPAddress = dataGridDesSet[i, 1].ToString();
                    Item.uiPortNo = uint.Parse(dataGridDesSet[i, 2].ToString());
                    m_ListView.Add(Item);
                }
                #endregion

                linkExport.Enabled = false;
                linkImport.Enabled = false;
                InitDisabledDataGrid();
                SetDataGridItems_Disable(false);
            }
        }

        /// <summary>
        /// Keeps the three columns at 257 pixels in total, less the scroll bar width when it shows:
        /// if the ID column drops below 47 or the sum falls short, column 2 gets the remainder,
        /// e.g. ID 40 and IP 125 leave 92.
        /// </summary>
        private void DataGrid_IDWidthChanged(object sender, EventArgs e)
        {
            int iAllWidth = 257;
            if (IsVScrollBarVisible())
            {
                iAllWidth -= SystemInformation.VerticalScrollBarWidth; // VScrollバーが表示されていれば
            }
            // 列0、1のWidthがそれぞれ列の場合、または、全体の大きさが不足する場合
            if (dataGridDesSet.TableStyles[0].GridColumnStyles[0].Width < 47
             || (dataGridDesSet.TableStyles[0].GridColumnStyles[0].Width
                  + dataGridDesSet.TableStyles[0].GridColumnStyles[1].Width
                  + dataGridDesSet.TableStyles[0].GridColumnStyles[2].Width) < iAllWidth)
            {
                dataGridDesSet.TableStyles[0].GridColumnStyles[2].Width = iAllWidth
                                                                        - dataGridDesSet.TableStyles[0].GridColumnStyles[0].Width
                                                                        - dataGridDesSet.TableStyles[0].GridColumnStyles[1].Width;
            }
        }

        /// <summary>
        /// The IP column is column 1 in list mode and column 0 in single mode; below 125 pixels or
        /// with a short total, column 2 takes up the remaining width.
        /// </summary>
        private void DataGrid_IPAddrWidthChanged(object sender, EventArgs e)
        {
            int iAllWidth = 257;
            if (IsVScrollBarVisible())
            {
                iAllWidth -= SystemInformation.VerticalScrollBarWidth; // VScrollバーが表示されていれば
            }

            int iColNo = 0;
            if (cbListReg.Checked)
            {
                iColNo = 1;
            }
            // 列0、(1)のWidthがそれぞれ列の場合、または、全体の大きさが不足する場合
            if (dataGridDesSet.TableStyles[0].GridColumnStyles[iColNo].Width < 125
             || (dataGridDesSet.TableStyles[0].GridColumnStyles[0].Width
                  + dataGridDesSet.TableStyles[0].GridColumnStyles[1].Width
                  + dataGridDesSet.TableStyles[0].GridColumnStyles[2].Width) < iAllWidth)
            {
                dataGridDesSet.TableStyles[0].GridColumnStyles[2].Width = iAllWidth
                                                                        - dataGridDesSet.TableStyles[0].GridColumnStyles[0].Width
                                                                        - dataGridDesSet.TableStyles[0].GridColumnStyles[1].Width;
            }
        }

        /// <summary>
        /// Wired only in single mode, where the port is column 1; a port column under 85 pixels or
        /// a short total makes column 2 fill the rest.
        /// </summary>
        private void DataGrid_PortNoWidthChanged(object sender, EventArgs e)
        {
            int iAllWidth = 257;
            if (IsVScrollBarVisible())
            {
                iAllWidth -= SystemInformation.VerticalScrollBarWidth; // VScrollバーが表示されていれば
            }

            // 列0、1のWidthがそれぞれ列の場合、または、全体の大きさが不足する場合
            if (dataGridDesSet.TableStyles[0].GridColumnStyles[1].Width < 85
             || (dataGridDesSet.TableStyles[0].GridColumnStyles[0].Width
                  + dataGridDesSet.TableStyles[0].GridColumnStyles[1].Width
                  + dataGridDesSet.TableStyles[0].GridColumnStyles[2].Width) < iAllWidth)
            {
                dataGridDesSet.TableStyles[0].GridColumnStyles[2].Width = iAllWidth
                                                                        - dataGridDesSet.TableStyles[0].GridColumnStyles[0].Width
                                                                        - dataGridDesSet.TableStyles[0].GridColumnStyles[1].Width;
            }
        }

        /// <summary>
        /// Validates every value written into the ID, IP or port column; a rejected value shows the
        /// allowed range and keeps the old value, an accepted one is stored in normalized form.
        /// </summary>
        private void DataGrid_ColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            string currentvalue = e.Row[e.Column].ToString();
            string proposedvalue = e.ProposedValue.ToString();
            int iColumnNo = 0;

            if (e.Column.ColumnName.Equals(colID))
            {
                iColumnNo = 0;
            }
            else if (e.Column.ColumnName.Equals(colIPAddress))
            {
                iColumnNo = 1;
            }
            else if (e.Column.ColumnName.Equals(colPortNo))
            {
                iColumnNo = 2;
            }
            else
            {
                // The blank read-only column of single mode is not checked.
                return;
            }

            // 0-255、0-255.0-255.0-255.0-255、1024-65535に指定値が入っているか判断する
            string strNewvalue = null;
            if (!CheckValueRange(iColumnNo, proposedvalue, ref strNewvalue))
            {
                uint rangestart = 0;
                uint rangeend = 0;
                string strRange = null;

                if (iColumnNo == 0)
                {
                    rangestart = 0;
                    rangeend = 255;
                    strRange = string.Format("{0} - {1}", rangestart, rangeend);
                }
                else if (iColumnNo == 1)
                {
                    strRange = "000.000.000.000 - 255.255.255.255";
                }
                else
                {
                    rangestart = 1024;
                    rangeend = 65535;
                    strRange = string.Format("{0} - {1}", rangestart, rangeend);
                }
                ShowRangeError(strRange);
                // Replacing the proposed value with the current one leaves the cell unchanged.
                e.ProposedValue = currentvalue;
                return;
            }

            e.ProposedValue = strNewvalue;
        }

        /// <summary>
        /// Checks a value against its column's range (column 0 ID 0..255, 1 four octets each
        /// 0..255, other port 1024..65535) and writes the normalized text to strNewFmt only on
        /// success; any parse exception gives false.
        /// </summary>
        private bool CheckValueRange(int iColumnNo, string strCurrentValue, ref string strNewFmt)
        {
            try
            {
                uint IDvalue = 0;
                if (iColumnNo == 0)
                {
                    IDvalue = uint.Parse(strCurrentValue);
                    if (IDvalue < 0 || 255 < IDvalue)
                    {
                        return false;
                    }
                    strNewFmt = IDvalue.ToString();
                }
                else if (iColumnNo == 1)
                {
                    uint[] ipSep = new uint[4];
                    string strOctet = null;
                    string strIP = strCurrentValue;
                    for (uint i = 0; i < 4; i++)
                    {
                        if (i == 3)
                        {
                            // A fifth part, as in "1.2.3.4.5", leaves "4.5" here; uint.Parse
                            // throws and the catch returns false.
                            ipSep[i] = uint.Parse(strIP);
                        }
                        else
                        {
                            int iSplitPos = strIP.IndexOf(".");
                            if (iSplitPos == -1)
                            {
                                return false;
                            }
                            strOctet = strIP.Substring(0, iSplitPos);
                            ipSep[i] = uint.Parse(strOctet);
                            strIP = strIP.Substring(iSplitPos + 1);
                        }
                        if (ipSep[i] < 0 || 255 < ipSep[i])
                        {
                            return false;
                        }
                    }
                    strNewFmt = string.Format("{0:000}.{1:000}.{2:000}.{3:000}",
                                  ipSep[0], ipSep[1], ipSep[2], ipSep[3]);
                }
                else
                {
                    IDvalue = uint.Parse(strCurrentValue);
                    if (IDvalue < 1024 || 65535 < IDvalue)
                    {
                        return false;
                    }
                    strNewFmt = IDvalue.ToString();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// List mode only: handles the new-row line for left clicks and enables the context menu
        /// only for right clicks on a selected row. Exceptions are swallowed so a click never
        /// fails.
        /// </summary>
        private void dataGridDesSet_MouseDown(object sender, MouseEventArgs e)
        {

            try
            {
                if (cbListReg.Checked)
                {// ID-IP,Port設定の時

                    // The menu is removed first and put back below only when the right click hits
                    // a selected row.
                    dataGridDesSet.ContextMenu = null;
                    int selectrow = dataGridDesSet.CurrentCell.RowNumber;

                    DataGrid.HitTestInfo hittest = dataGridDesSet.HitTest(e.X, e.Y);
                    if (e.Button == MouseButtons.Right)
                    {// Mono's DataGrid clears the selection on a right click too: select the rows again after it
                        ArrayList selected = new ArrayList();
                        for (int i = 0; i < GetRowCount(); i++)
                        {
                            if (dataGridDesSet.IsSelected(i))
                            {
                                selected.Add(i);
                            }
                        }
                        BeginInvoke(new MethodInvoker(delegate
                        {
                            foreach (int i in selected)
                            {
                                dataGridDesSet.Select(i);
                            }
                        }));
                    }
                    if (hittest.Type == DataGrid.HitTestType.Cell)
                    {
                        if (e.Button == MouseButtons.Left)
                        {// 左クリックの時
                            if (hittest.Row > selectrow && GetRowCount() == hittest.Row)
                            {
                                DataTable table = (DataTable)dataGridDesSet.DataSource;
                                DataRow newRow = table.NewRow();
                                table.Rows.Add(newRow);

                                int iNum = int.Parse(dataGridDesSet[hittest.Row - 1, 0].ToString()) + 1;
                                if (iNum > 255)
                                {
                                    iNum = 0;
                                }

                                newRow[0] = iNum.ToString();
                                string strIP = dataGridDesSet[hittest.Row - 1, 1].ToString();
                                IncrementIPAddr(ref strIP);
                                newRow[1] = strIP;
                                this.dataGridDesSet.DataSource = table;
                            }
                            else if (GetRowCount() == 0)
                            {
                                DataTable table = (DataTable)dataGridDesSet.DataSource;
                                DataRow newRow = table.NewRow();
                                table.Rows.Add(newRow);
                                newRow[0] = "0";
                                newRow[1] = "000.000.000.000";
                                this.dataGridDesSet.DataSource = table;
                            }
                        }
                        else if (e.Button == MouseButtons.Right)
                        {// 右クリックの時
                            // Only a right click on a row that is already selected brings back the
                            // Delete menu.
                            for (int i = 0; i < GetRowCount(); i++)
                            {
                                if (dataGridDesSet.IsSelected(i) && hittest.Row == i)
                                {
                                    dataGridDesSet.ContextMenu = contextMenu_RightClick;
                                }
                            }
                        }
                    }
                    else if (hittest.Type == DataGrid.HitTestType.RowHeader)
                    {
                        if (e.Button == MouseButtons.Right)
                        {// 右クリックの時
                            for (int i = 0; i < GetRowCount(); i++)
                            {
                                if (dataGridDesSet.IsSelected(i) && hittest.Row == i)
                                {
                                    dataGridDesSet.ContextMenu = contextMenu_RightClick;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void IncrementIPAddr(ref string strIPAddr)
        {
            #region ip
            try
            {
                uint[] iIP = new uint[4];
                string strOctet = null;
                string strIP = strIPAddr;
                bool bInc = false;
                for (uint i = 0; i < 4; i++)
                {
                    if (i == 3)
                    {
                        iIP[i] = uint.Parse(strIP);
                    }
                    else
                    {
                        int iSplitPos = strIP.IndexOf(".");
                        if (iSplitPos == -1)
                        {
                            break;
                        }
                        strOctet = strIP.Substring(0, iSplitPos);
                        iIP[i] = uint.Parse(strOctet);
                        strIP = strIP.Substring(iSplitPos + 1);
                    }

                    if (iIP[i] < 0 || 255 < iIP[i])
                    {
                        break;
                    }
                }

                #region increment IP
                // Walks from the last octet up: a 255 becomes 0 and carries into the next octet to
                // the left.
                for (uint i = 4; i > 0; i--)
                {
                    if (iIP[i - 1] + 1 <= 255)
                    {
                        bInc = true;
                        iIP[i - 1] = iIP[i - 1] + 1;
                        break;
                    }
                    else
                    {
                        iIP[i - 1] = 0;
                    }
                }

                if (!bInc)
                {
                    iIP[0] = 0;
                    iIP[1] = 0;
                    iIP[2] = 0;
                    iIP[3] = 0;
                }
                #endregion

                strIPAddr = string.Format("{0:000}.{1:000}.{2:000}.{3:000}",
                                 iIP[0], iIP[1], iIP[2], iIP[3]);
            }
            catch
            {
            }
            #endregion
        }

        /// <summary>
        /// In list mode intercepts Ctrl+C, Ctrl+V, Enter and Tab for row editing; any other key,
        /// single mode or any exception falls through to default handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {

            try
            {
                if (cbListReg.Checked)
                {
                    // Copies all selected rows into m_clipboard; with nothing selected the key is
                    // handled by default.
                    if (keyData == (Keys.C | Keys.Control))
                    {// Ctrl + C
                        m_clipboard.Clear();
                        for (int i = 0; i < GetRowCount(); i++)
                        {
                            if (dataGridDesSet.IsSelected(i))
                            {
                                ListItem Item;
                                Item.uiID = uint.Parse(dataGridDesSet[i, 0].ToString());
                                Item.sIPAddress = dataGridDesSet[i, 1].ToString();
                                Item.uiPortNo = uint.Parse(dataGridDesSet[i, 2].ToString());

                                m_clipboard.Add(Item);
                            }
                        }

                        if (m_clipboard.Count == 0)
                        {
                            return base.ProcessCmdKey(ref msg, keyData);
                        }

                        return true;
                    }
                    else if (keyData == (Keys.V | Keys.Control))
                    {// Ctrl + V
                        if (m_clipboard.Count == 0)
                        {
                            return base.ProcessCmdKey(ref msg, keyData);
                        }

                        // Pasted rows go before the first selected row, or at the end when nothing
                        // is selected.
                        int iSelectRow = GetRowCount();
                        for (int i = 0; i < GetRowCount(); i++)
                        {
                            if (dataGridDesSet.IsSelected(i))
                            {
                                iSelectRow = i;
                                break;
                            }
                        }

                        #region 選択された行の最終行の場合、そのままの値がクリップボードにあれば
                        // bOwnInsert is true when pasting at the end, or when one copied row equal
                        // to the selected last row is pasted onto it; only then is the same table
                        // simply rebound.
                        bool bOwnInsert = false;
                        if (iSelectRow != GetRowCount())
                        {
                            if (iSelectRow == GetRowCount() - 1 && m_clipboard.Count == 1)
                            {
                                if (((ListItem)m_clipboard[0]).uiID.ToString() == dataGridDesSet[GetRowCount() - 1, 0].ToString()
                                 && ((ListItem)m_clipboard[0]).sIPAddress == dataGridDesSet[GetRowCount() - 1, 1].ToString()
                                 && ((ListItem)m_clipboard[0]).uiPortNo.ToString() == dataGridDesSet[GetRowCount() - 1, 2].ToString()
                                   )
                                {// 同じ値のとき　→　自己挿入
                                    bOwnInsert = true;
                                }
                            }
                        }
                        else
                        {
                            bOwnInsert = true;
                        }
                        #endregion
                        DataTable table = (DataTable)dataGridDesSet.DataSource;

                        for (int i = 0; i < m_clipboard.Count; i++)
                        {
                            DataRow newRow = table.NewRow();
                            // Rows are inserted in clipboard order starting at the insertion
                            // point, so three copied rows at row 2 occupy rows 2, 3 and 4.
                            table.Rows.InsertAt(newRow, iSelectRow + i);
                            newRow[0] = ((ListItem)m_clipboard[i]).uiID.ToString();
                            newRow[1] = ((ListItem)m_clipboard[i]).sIPAddress;
                            newRow[2] = ((ListItem)m_clipboard[i]).uiPortNo.ToString();
                        }
                        if (bOwnInsert)
                        {
                            dataGridDesSet.DataSource = table;
                        }
                        else
                        {// 自己挿入でないとき
                            // Except when the clipboard row is appended onto itself, the table is
                            // copied and rebound. The ColumnChanging check is added again because
                            // the copy does not carry the handler. Under Mono, cells set through the
                            // grid are only proposed until the rows are accepted.
                            table.AcceptChanges();
                            DataTable tableConv = table.Copy();
                            tableConv.ColumnChanging += new DataColumnChangeEventHandler(DataGrid_ColumnChanging);
                            dataGridDesSet.DataSource = tableConv;
                        }

                        // The pasted rows are left selected with the first of them as the current
                        // row.
                        dataGridDesSet.CurrentRowIndex = iSelectRow;
                        for (int i = 0; i < m_clipboard.Count; i++)
                        {
                            dataGridDesSet.Select(iSelectRow + i);
                        }
                        return true;
                    }
                    else if (keyData == Keys.Enter)
                    {
                        // Enter on the last row appends a continuation row, as the left click
                        // does, and moves to it; elsewhere Enter is handled by default.
                        if (dataGridDesSet.Focus())
                        {
                            int selectrow = dataGridDesSet.CurrentCell.RowNumber;
                            if (GetRowCount() == selectrow + 1)
                            {// 特別仕様
                                DataTable table = (DataTable)dataGridDesSet.DataSource;
                                DataRow newRow = table.NewRow();
                                table.Rows.Add(newRow);

                                int iNum = int.Parse(dataGridDesSet[selectrow, 0].ToString()) + 1;
                                if (iNum > 255)
                                {
                                    iNum = 0;
                                }

                                newRow[0] = iNum.ToString();
                                string strIP = dataGridDesSet[selectrow, 1].ToString();
                                IncrementIPAddr(ref strIP);
                                newRow[1] = strIP;

                                this.dataGridDesSet.DataSource = table;
                                this.dataGridDesSet.CurrentRowIndex = selectrow + 1;
                                return true;
                            }
                            else
                            {
                                return base.ProcessCmdKey(ref msg, keyData);
                            }
                        }
                        else
                        {
                            return base.ProcessCmdKey(ref msg, keyData);
                        }
                    }
                    else if (keyData == Keys.Tab)
                    {
                        // Mono's DataGrid carries a value into the next row when Tab moves there;
                        // setting the next cell, as a click does, does not.
                        int next = dataGridDesSet.CurrentCell.RowNumber * 3 + dataGridDesSet.CurrentCell.ColumnNumber + 1;
                        // next counts cells row by row with three columns: row 1, column 2 gives
                        // 6, i.e. cell (2, 0); with 3 rows only values below 9 stay inside the
                        // grid.
                        if (dataGridDesSet.ContainsFocus && next < GetRowCount() * 3)
                        {
                            dataGridDesSet.CurrentCell = new DataGridCell(next / 3, next % 3);
                            return true;
                        }
                        if (dataGridDesSet.Focused)
                        {
                            // Tab into an empty grid adds a first row with ID 0 and address
                            // 000.000.000.000.
                            if (GetRowCount() == 0)
                            {
                                DataTable table = (DataTable)dataGridDesSet.DataSource;
                                DataRow newRow = table.NewRow();
                                table.Rows.Add(newRow);
                                newRow[0] = "0";
                                newRow[1] = "000.000.000.000";
                                this.dataGridDesSet.DataSource = table;
                                return true;
                            }
                            else
                            {
                                return base.ProcessCmdKey(ref msg, keyData);
                            }
                        }
                        else
                        {
                            return base.ProcessCmdKey(ref msg, keyData);
                        }
                    }
                    else
                    {
                        return base.ProcessCmdKey(ref msg, keyData);
                    }
                }
                else
                {
                    return base.ProcessCmdKey(ref msg, keyData);
                }
            }
            catch
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>
        /// Deletes every selected row. Indices are collected in ascending order and each removal
        /// shifts later rows up one, hence index minus i: selections 1, 3, 4 remove at 1, 2, 2.
        /// </summary>
        private void Delete_Click(object sender, System.EventArgs e)
        {

            uint iSelectCnt = 0;
            int[] iSelectPos = new int[GetRowCount()];
            for (int i = 0; i < GetRowCount(); i++)
            {
                if (dataGridDesSet.IsSelected(i))
                {
                    iSelectPos[iSelectCnt] = i;
                    iSelectCnt++;
                }
            }

            // With no selection nothing changes.
            if (iSelectCnt == 0)
            {
                return;
            }

            DataTable table = (DataTable)dataGridDesSet.DataSource;
            for (int i = 0; i < iSelectCnt; i++)
            {
                table.Rows.RemoveAt(iSelectPos[i] - i);
            }
            dataGridDesSet.DataSource = table;
        }

        /// <summary>
        /// List mode only: shrinks column 2 by the scroll bar width when the bar appears and gives
        /// the width back when it hides; bVScroll prevents repeating either step on later paints.
        /// </summary>
        private void dataGridDesSet_Paint(object sender, PaintEventArgs e)
        {
            if (cbListReg.Checked)
            {// ID指定
                if (!bVScroll && IsVScrollBarVisible())
                {
                    dataGridDesSet.TableStyles[0].GridColumnStyles[2].Width -= SystemInformation.VerticalScrollBarWidth;
                    bVScroll = true;
                }
                else if (bVScroll && !IsVScrollBarVisible())
                {
                    bVScroll = false;
                    dataGridDesSet.TableStyles[0].GridColumnStyles[2].Width += SystemInformation.VerticalScrollBarWidth;
                }
            }
        }

        /// <summary>
        /// Looks for a VScrollBar among the grid's child controls and returns its visibility; false
        /// when none is found.
        /// </summary>
        private bool IsVScrollBarVisible()
        {
            foreach (Control c in dataGridDesSet.Controls)
            {
                if (c.GetType().Equals(typeof(VScrollBar)))
                {
                    return c.Visible;
                }
            }
            return false;
        }

        private void bnDefault_Click(object sender, EventArgs e)
        {
            SetDefaultValue(true);
        }

        /// <summary>
        /// Asks for confirmation first when bConfirm is set, adding an extra line when a list of
        /// more than one row would be replaced. Cancel returns 0xFFFFFFFF; otherwise the
        /// parameterless SetDefaultValue runs.
        /// </summary>
        public override uint SetDefaultValue(bool bConfirm, string strTitle)
        {
            string strQuestion = null;
            if (cbListReg.Checked && GetRowCount() > 1)
            {
                strQuestion = rm.GetString("ReStoreDefault");
                strQuestion += "\n" + m_rmString.GetString("QuestionDefault");
            }
            else
            {
                strQuestion = m_rmString.GetString("QuestionDefault");
            }
            // Button2 makes Cancel the default answer.
            if (bConfirm && DialogResult.Cancel == MessageBox.Show(this, strQuestion, strTitle,
                                                                    MessageBoxButtons.OKCancel, 
                                                                    MessageBoxIcon.Question,
                                                                    MessageBoxDefaultButton.Button2))
            {
                return 0xFFFFFFFF;
            }

            return SetDefaultValue();
        }

        #region Import
        /// <summary>
        /// Reads a chosen CSV file, finds its header row and, if every data row passes validation,
        /// replaces the list with it; any failure shows the import error and leaves the grid
        /// unchanged.
        /// </summary>
        private void linkImport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (ImportFileDialog.ShowDialog() == DialogResult.OK)
                {
                    CsvRecord[] record = null;
                    if (!ReadCsv(ImportFileDialog.FileName, ref record))
                    {
                        return;
                    }

                    // ReadCsv returns true with a null record only if it did not fill it; this
                    // reports that case as a failed import.
                    if (record == null)
                    {// csv内にデータがない時
                        MessageBox.Show(rm.GetString("ImportError"), rm.GetString("ImportTitle"),
                        					MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // csvから行番号の取得
                    Hashtable hsTable = new Hashtable();
                    if (!GetCsvRowTitleIndex(record, ref hsTable))
                    {
                        MessageBox.Show(rm.GetString("ImportError"), rm.GetString("ImportTitle"),
                        					MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    if (!SetfromCsv(hsTable, record))
                    {
                        MessageBox.Show(rm.GetString("ImportError"), rm.GetString("ImportTitle"),
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    return;
                }
            }
            catch
            {
                MessageBox.Show(rm.GetString("ImportError"), rm.GetString("ImportTitle"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ReadCsv()
        /// Csvファイルを読み込みます。
        /// </summary>
        /// <param name="strFileName">csvファイル名</param>
        /// <param name="record">読み込んだcsvファイルの情報を格納する構造体配列</param>
        /// <returns>valid: true、invalid:false</returns>
        private bool ReadCsv(string strFileName, ref CsvRecord[] record)
        {
            // Reads the file in two passes: one counts non-empty lines, the second parses that
            // many into CsvRecord objects. Fewer than two lines (a header and one data row) are
            // rejected.
            StreamReader sr = null;
            try
            {
                FileStream fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read);
                // A file starting with FE FF, the big-endian UTF-16 byte order mark, is rejected
                // because the text is read in code page 932.
                if (fs.ReadByte() == 0xfe && fs.ReadByte() == 0xff)
                {
                    fs.Close();
                    MessageBox.Show(rm.GetString("ImportError"), rm.GetString("ImportTitle"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                fs.Close();

                sr = new StreamReader(strFileName, Encoding.GetEncoding(932));
                int iRows = 0;

                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    // Blank lines are skipped in both passes, so the counts agree.
                    if (line.Length == 0) continue;
                    iRows++;
                }
                sr.Close();

                if (iRows < 2)
                {
                    MessageBox.Show(rm.GetString("ImportError"), rm.GetString("ImportTitle"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                record = new CsvRecord[iRows];

                sr = new StreamReader(strFileName, Encoding.GetEncoding(932));
                int iCnt = 0;

                while (iCnt < iRows)
                {
                    if ((line = sr.ReadLine()) == null) break;
                    if (line.Length == 0) continue;

                    record[iCnt++] = new CsvRecord(line);
                }
                sr.Close();

                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, rm.GetString("ImportTitle"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    if (sr != null) sr.Close();
                }
                catch
                {
                }
                return false;
            }
        }

        /// <summary>
        /// Finds the header row whose cells are "ID", "IP ADDRESS" and "PORT NO.", compared after
        /// upper-casing, and records each column position in iPos and each row index in hsTable.
        /// Always returns true; SetfromCsv judges the result.
        /// </summary>
        private bool GetCsvRowTitleIndex(CsvRecord[] record, ref Hashtable hsTable)
        {
            iPos[(int)CSV_INFO.ID] = -1;
            iPos[(int)CSV_INFO.IPADDR] = -1;
            iPos[(int)CSV_INFO.PORTNO] = -1;

            int iPreRow = 0;
            for (int i = 0; i < record.Length; i++)
            {
                #region Cols
                string strColUpper = null;
                for (int j = 0; j < record[i].Cols.Length; j++)
                {
                    strColUpper = record[i].Cols[j];
                    strColUpper = strColUpper.ToUpper();
                    if ((strColUpper == "ID")
                     || (strColUpper == "IP ADDRESS")
                     || (strColUpper == "PORT NO.")
                        )
                    {
                        // A title on a new row clears the positions from earlier rows, so the last
                        // row holding a title wins.
                        if (iPreRow != i)
                        {
                            iPos[(int)CSV_INFO.ID] = -1;
                            iPos[(int)CSV_INFO.IPADDR] = -1;
                            iPos[(int)CSV_INFO.PORTNO] = -1;
                            iPreRow = i;
                        }

                        switch (strColUpper)
                        {
                            case "ID":
                                iPos[(int)CSV_INFO.ID] = j;
                                hsTable["ID"] = i;
                                break;
                            case "IP ADDRESS":
                                iPos[(int)CSV_INFO.IPADDR] = j;
                                hsTable["IP Address"] = i;
                                break;
                            case "PORT NO.":
                                iPos[(int)CSV_INFO.PORTNO] = j;
                                hsTable["Port No."] = i;
                                break;
                        }
                    }
                    else
                    {
                        if (iPreRow == i)
                        {
                            // On the header row any other cell clears all positions and stops the
                            // scan of that row, except an empty last cell, so "ID,IP Address,Port
                            // No.," with a trailing comma is still accepted.
                            if (strColUpper != "" || j != (record[i].Cols.Length - 1))
                            {
                                iPos[(int)CSV_INFO.ID] = -1;
                                iPos[(int)CSV_INFO.IPADDR] = -1;
                                iPos[(int)CSV_INFO.PORTNO] = -1;
                                break;
                            }
                        }
                    }
                }
                #endregion
            }
            return true;
        }

        /// <summary>
        /// Needs all three columns found within the first three positions; takes every row after
        /// the header as data, validates and normalizes it, rejects duplicate IDs and only then
        /// replaces the table. Any exception gives false.
        /// </summary>
        private bool SetfromCsv(Hashtable hsTable, CsvRecord[] record)
        {
            try
            {
                for (int i = 0; i < 3; i++)
                {
                    if (iPos[i] == -1 || iPos[i] > 2)
                    {
                        return false;
                    }
                }

                // Data rows are counted from the header row: a header at row 0 of 5 records leaves
                // 4 data rows; a header on the last row leaves none and fails.
                int iRowTop = Convert.ToInt32(hsTable["ID"]);
                if ((record.Length-iRowTop-1) == 0)
                {
                    return false;
                }

                string[,] strDataGrid = new string[(record.Length - iRowTop - 1), 3];

                for (int i = 1; i < (record.Length - iRowTop); i++)
                {
                    #region check validate setting
                    ListItem Item;
                    Item.uiID = uint.Parse(record[iRowTop + i].Cols[iPos[(int)CSV_INFO.ID]]);
                    Item.sIPAddress = record[iRowTop + i].Cols[iPos[(int)CSV_INFO.IPADDR]];
                    Item.uiPortNo = uint.Parse(record[iRowTop + i].Cols[iPos[(int)CSV_INFO.PORTNO]]);
                    if (!CheckValidateSetting(Item))
                    {
                        return false;
                    }
                    #endregion
                    strDataGrid[i - 1, 0] = record[iRowTop + i].Cols[iPos[(int)CSV_INFO.ID]];

                    #region IPAddress
                    string strIPNum = null;
                    if (!CheckValueRange(1, Item.sIPAddress, ref strIPNum))
                    {
                        return false;
                    }
                    strDataGrid[i - 1, 1] = strIPNum;
                    #endregion

                    strDataGrid[i - 1, 2] = record[iRowTop + i].Cols[iPos[(int)CSV_INFO.PORTNO]];
                }

                if (SameIDExisted(strDataGrid))
                {// id 重複
                    return false;
                }
                else
                {// id 重複しない
                    // Switching to list mode can raise cbListReg_CheckedChanged and rebuild the
                    // grid, so the table is fetched from DataSource only after this line.
                    cbListReg.Checked = true;

                    DataTable table = (DataTable)dataGridDesSet.DataSource;
                    table.Clear();
                    for (int i = 0; i < (record.Length - iRowTop - 1); i++)
                    {
                        DataRow newRow = table.NewRow();
                        table.Rows.Add(newRow);
                        dataGridDesSet[i,0] = strDataGrid[i,0];
                        dataGridDesSet[i,1] = strDataGrid[i,1];
                        dataGridDesSet[i,2] = strDataGrid[i,2];
                    }

                    dataGridDesSet.DataSource = table;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same pairwise numeric ID check as the grid version, over the Length / 3 rows of the
        /// array; returns only whether a repeat exists.
        /// </summary>
        private bool SameIDExisted(string[,] strDataGrid)
        {
            uint num1 = 0;
            uint num2 = 0;
            for (int i = 0; i < (strDataGrid.Length /3) ; i++)
            {
                num1 = uint.Parse(strDataGrid[i, 0]);
                for (int j = i + 1; j < (strDataGrid.Length /3); j++)
                {
                    num2 = uint.Parse(strDataGrid[j, 0]);
                    if (num1 == num2)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region Export
        /// <summary>
        /// Export runs only in list mode with a non-empty list and unique IDs; it writes the header
        /// plus one line per row to the chosen file.
        /// </summary>
        private void linkExport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                String sExeFilePath = System.Windows.Forms.Application.ExecutablePath;
                ExportFileDialog.InitialDirectory = sExeFilePath;

                if (cbListReg.Checked)
                {
                    // 数を取得
                    int iListCnt = GetRowCount();
                    if (iListCnt == 0)
                    {
                        MessageBox.Show(rm.GetString("ExportError"), rm.GetString("ExportTitle"),
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // check   
                    int iSameID = SameIDExisted(iListCnt);
                    if (iSameID != -1)
                    {
                        string sMessage = rm.GetString("ID_IDENTIFY");
                        sMessage = string.Format(sMessage, iSameID);
                        MessageBox.Show(this, sMessage, rm.GetString("WARN"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else
                {
                    return;
                }

                if (ExportFileDialog.ShowDialog() == DialogResult.OK)
                {
                    CsvRecord[] record = null;
                    GetExportFileInfo(ref record);

                    if (record == null)
                    {
                        MessageBox.Show(rm.GetString("ExportError"), rm.GetString("ExportTitle"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    if (!WriteCsv(ExportFileDialog.FileName, record))
                    {
                        return;
                    }
                }
            }
            catch
            {
                MessageBox.Show(rm.GetString("ExportError"), rm.GetString("ExportTitle"),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void GetExportFileInfo(ref CsvRecord[] record)
        {
            // One extra record for the header line.
            int iRows = GetRowCount() + 1;
            record = new CsvRecord[iRows];

            // The header "id" still matches "ID" on import because titles are compared
            // upper-cased, so an exported file imports again.
            string strLine = String.Format("{0},{1},{2}", "id", "IP Address", "Port No.");
            record[0] = new CsvRecord(strLine);

            GetExportListRstInfo(1, ref record);
        }

        /// <summary>
        /// Writes one "ID,IP,port" record per grid row from iStartIndex on; the cells are written
        /// as displayed, with addresses zero-padded.
        /// </summary>
        private void GetExportListRstInfo(int iStartIndex, ref CsvRecord[] record)
        {
            int iRows = 0;
            if (cbListReg.Checked)
            {// 既存のListRegファイル
                for (int i = 0; i < GetRowCount(); i++)
                {
                    string strLine = String.Format("{0},{1},{2}", dataGridDesSet[i, 0], dataGridDesSet[i, 1], dataGridDesSet[i, 2]);
                    record[iStartIndex + iRows++] = new CsvRecord(strLine);
                }
            }
        }

        /// <summary>
        /// WriteCsv()
        /// Csvファイルを書き込みます。
        /// </summary>
        /// <param name="strFileName">csvファイル名</param>
        /// <param name="record">書き込みに対象となる構造体</param>
        /// <returns>valid:true、inValid:false</returns>
        private bool WriteCsv(string strFileName, CsvRecord[] record)
        {
            // Joins each record's cells with commas and overwrites the file in code page 932; an
            // error shows the exception message and returns false.
            if (record == null) return false;

            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(strFileName, false, Encoding.GetEncoding(932));
                for (int i = 0; i < record.Length; i++)
                {
                    string[] cols = record[i].Cols;
                    string line = null;

                    for (int j = 0; j < cols.Length; j++)
                    {
                        if (j != 0) line += ",";
                        line += cols[j];
                    }
                    sw.WriteLine(line);
                }
                sw.Close();
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, rm.GetString("ExportTitle"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    if (sw != null) sw.Close();
                }
                catch
                {
                }
                return false;
            }
        }
        #endregion

        #endregion

    }
}

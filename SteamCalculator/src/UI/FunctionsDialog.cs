/*
 * Builds a twelve-tab dialog in which each tab hosts a FunctionUC bound to one steam-property
 * Function that takes two input parameters and returns every entry of Globals.ParametersDictionary
 * as outputs, all aimed at the host Excel application. Init must follow the constructor: it loads
 * user options, fills the tabs, syncs the unit-system menu and sets the help file. The unit choice
 * is kept in Globals.CurrentUMSystemID; the menu handlers change it, save the options and push a
 * refresh to every tab control. OK asks each control in turn to write its formulas and then
 * closes. Find formulas opens a separate window on the same Excel application.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;

namespace SteamCalculator.UI
{
    public class FunctionsDialog : Form
    {
        #region Private variables
        protected object _missingParam = Type.Missing;
        /// <summary>
        /// Slot order is PH, PS, PX, TP, TH, TS, TX, PU, PV, TU, TV, HS (0 to 11), which differs
        /// from the tab order in tbFunctions. The slots are filled only by InitTabs, and both SetUM
        /// (outside Init) and btnOK_Click walk all twelve, so they need Init to have run first.
        /// </summary>
        private FunctionUC[] _fctControls = new FunctionUC[12];
        /// <summary>
        /// Set in Init with an `as` cast, so a host that is not an Excel.Application leaves this
        /// null, and that null is what every FunctionUC and FindFormulas then receives.
        /// </summary>
        private Excel.Application _xlsApplication;
        private System.ComponentModel.IContainer components;
        private TabControl tbFunctions;
        private Button btnHelp;
        private Button btnOK;
        private Button btnCancel;
        private TabPage tpPH;
        private TabPage tpPX;
        private TabPage tpTP;
        private TabPage tpTH;
        private TabPage tpTS;
        private TabPage tpTX;
        private Button btnUMSystem;
        private ContextMenuStrip mnuUMSystem;
        private ToolStripMenuItem itmMetricUM;
        private ToolStripMenuItem itmEnglishUM;
        private Label lblUMSystem;
        private TabPage tpPS;
        private HelpProvider helpProvider;
        private ImageList imlIcons;
        private TabPage tpHS;
        private PictureBox pbTop;
        private ImageList imageList4;
        private TabPage tpPU;
        private TabPage tpPV;
        private TabPage tpTU;
        private TabPage tpTV;
        private Button btnFindFormulas;
        private ImageList imageList1;
        /// <summary>
        /// Raised only while Init runs and cleared in its finally block, so SetUM skips the
        /// per-control refresh during startup even if Init throws.
        /// </summary>
        private bool _initializing;
        #endregion

        #region Constructors/Destructors
        /// <summary>
        /// The image lists and the context menu are created on `components`, so disposing it
        /// releases them; the controls in Controls are disposed by the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FunctionsDialog));
            this.tbFunctions = new System.Windows.Forms.TabControl();
            this.tpTX = new System.Windows.Forms.TabPage();
            this.tpPX = new System.Windows.Forms.TabPage();
            this.tpTP = new System.Windows.Forms.TabPage();
            this.tpPH = new System.Windows.Forms.TabPage();
            this.tpPS = new System.Windows.Forms.TabPage();
            this.tpTH = new System.Windows.Forms.TabPage();
            this.tpTS = new System.Windows.Forms.TabPage();
            this.tpPU = new System.Windows.Forms.TabPage();
            this.tpPV = new System.Windows.Forms.TabPage();
            this.tpTU = new System.Windows.Forms.TabPage();
            this.tpTV = new System.Windows.Forms.TabPage();
            this.tpHS = new System.Windows.Forms.TabPage();
            this.imageList4 = new System.Windows.Forms.ImageList(this.components);
            this.imlIcons = new System.Windows.Forms.ImageList(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnUMSystem = new System.Windows.Forms.Button();
            this.mnuUMSystem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itmMetricUM = new System.Windows.Forms.ToolStripMenuItem();
            this.itmEnglishUM = new System.Windows.Forms.ToolStripMenuItem();
            this.lblUMSystem = new System.Windows.Forms.Label();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.pbTop = new System.Windows.Forms.PictureBox();
            this.btnFindFormulas = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tbFunctions.SuspendLayout();
            this.mnuUMSystem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbTop)).BeginInit();
            this.SuspendLayout();
            // 
            // tbFunctions
            // 
            this.tbFunctions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbFunctions.Controls.Add(this.tpTX);
            this.tbFunctions.Controls.Add(this.tpPX);
            this.tbFunctions.Controls.Add(this.tpTP);
            this.tbFunctions.Controls.Add(this.tpPH);
            this.tbFunctions.Controls.Add(this.tpPS);
            this.tbFunctions.Controls.Add(this.tpTH);
            this.tbFunctions.Controls.Add(this.tpTS);
            this.tbFunctions.Controls.Add(this.tpPU);
            this.tbFunctions.Controls.Add(this.tpPV);
            this.tbFunctions.Controls.Add(this.tpTU);
            this.tbFunctions.Controls.Add(this.tpTV);
            this.tbFunctions.Controls.Add(this.tpHS);
            this.tbFunctions.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbFunctions.HotTrack = true;
            this.tbFunctions.ImageList = this.imageList1;
            this.tbFunctions.ItemSize = new System.Drawing.Size(65, 20);
            this.tbFunctions.Location = new System.Drawing.Point(0, 35);
            this.tbFunctions.Padding = new System.Drawing.Point(0, 0);
            this.tbFunctions.Name = "tbFunctions";
            this.tbFunctions.SelectedIndex = 0;
            this.tbFunctions.ShowToolTips = true;
            this.tbFunctions.Size = new System.Drawing.Size(753, 374);
            this.tbFunctions.TabIndex = 0;
            this.tbFunctions.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tbFunctions_DrawItem);
            // 
            // tpTX
            // 
            this.tpTX.BackColor = System.Drawing.Color.Transparent;
            this.tpTX.ImageIndex = 0;
            this.tpTX.Location = new System.Drawing.Point(4, 24);
            this.tpTX.Margin = new System.Windows.Forms.Padding(0);
            this.tpTX.Name = "tpTX";
            this.tpTX.Size = new System.Drawing.Size(745, 346);
            this.tpTX.TabIndex = 7;
            this.tpTX.Text = "Tsat,X";
            this.tpTX.UseVisualStyleBackColor = true;
            // 
            // tpPX
            // 
            this.tpPX.ImageIndex = 0;
            this.tpPX.Location = new System.Drawing.Point(4, 24);
            this.tpPX.Margin = new System.Windows.Forms.Padding(0);
            this.tpPX.Name = "tpPX";
            this.tpPX.Size = new System.Drawing.Size(745, 346);
            this.tpPX.TabIndex = 3;
            this.tpPX.Text = "Psat,X";
            this.tpPX.UseVisualStyleBackColor = true;
            // 
            // tpTP
            // 
            this.tpTP.ImageIndex = 1;
            this.tpTP.Location = new System.Drawing.Point(4, 24);
            this.tpTP.Name = "tpTP";
            this.tpTP.Size = new System.Drawing.Size(745, 346);
            this.tpTP.TabIndex = 4;
            this.tpTP.Text = "T,P";
            this.tpTP.UseVisualStyleBackColor = true;
            // 
            // tpPH
            // 
            this.tpPH.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tpPH.ImageIndex = 3;
            this.tpPH.Location = new System.Drawing.Point(4, 24);
            this.tpPH.Name = "tpPH";
            this.tpPH.Size = new System.Drawing.Size(745, 346);
            this.tpPH.TabIndex = 2;
            this.tpPH.Text = "P,H";
            this.tpPH.UseVisualStyleBackColor = true;
            // 
            // tpPS
            // 
            this.tpPS.ImageIndex = 3;
            this.tpPS.Location = new System.Drawing.Point(4, 24);
            this.tpPS.Name = "tpPS";
            this.tpPS.Size = new System.Drawing.Size(723, 346);
            this.tpPS.TabIndex = 9;
            this.tpPS.Text = "P,S";
            this.tpPS.UseVisualStyleBackColor = true;
            // 
            // tpTH
            // 
            this.tpTH.ImageIndex = 3;
            this.tpTH.Location = new System.Drawing.Point(4, 24);
            this.tpTH.Name = "tpTH";
            this.tpTH.Size = new System.Drawing.Size(723, 346);
            this.tpTH.TabIndex = 5;
            this.tpTH.Text = "T,H";
            this.tpTH.UseVisualStyleBackColor = true;
            // 
            // tpTS
            // 
            this.tpTS.ImageIndex = 3;
            this.tpTS.Location = new System.Drawing.Point(4, 24);
            this.tpTS.Name = "tpTS";
            this.tpTS.Size = new System.Drawing.Size(723, 346);
            this.tpTS.TabIndex = 6;
            this.tpTS.Text = "T,S";
            this.tpTS.UseVisualStyleBackColor = true;
            // 
            // tpPU
            // 
            this.tpPU.ImageIndex = 3;
            this.tpPU.Location = new System.Drawing.Point(4, 24);
            this.tpPU.Name = "tpPU";
            this.tpPU.Size = new System.Drawing.Size(723, 346);
            this.tpPU.TabIndex = 11;
            this.tpPU.Text = "P,U";
            this.tpPU.UseVisualStyleBackColor = true;
            // 
            // tpPV
            // 
            this.tpPV.ImageIndex = 3;
            this.tpPV.Location = new System.Drawing.Point(4, 24);
            this.tpPV.Name = "tpPV";
            this.tpPV.Size = new System.Drawing.Size(723, 346);
            this.tpPV.TabIndex = 12;
            this.tpPV.Text = "P,V";
            this.tpPV.UseVisualStyleBackColor = true;
            // 
            // tpTU
            // 
            this.tpTU.ImageIndex = 3;
            this.tpTU.Location = new System.Drawing.Point(4, 24);
            this.tpTU.Name = "tpTU";
            this.tpTU.Size = new System.Drawing.Size(723, 346);
            this.tpTU.TabIndex = 13;
            this.tpTU.Text = "T,U";
            this.tpTU.UseVisualStyleBackColor = true;
            // 
            // tpTV
            // 
            this.tpTV.ImageIndex = 3;
            this.tpTV.Location = new System.Drawing.Point(4, 24);
            this.tpTV.Name = "tpTV";
            this.tpTV.Size = new System.Drawing.Size(723, 346);
            this.tpTV.TabIndex = 14;
            this.tpTV.Text = "T,V";
            this.tpTV.UseVisualStyleBackColor = true;
            // 
            // tpHS
            // 
            this.tpHS.ImageIndex = 3;
            this.tpHS.Location = new System.Drawing.Point(4, 24);
            this.tpHS.Name = "tpHS";
            this.tpHS.Size = new System.Drawing.Size(723, 346);
            this.tpHS.TabIndex = 10;
            this.tpHS.Text = "H,S";
            this.tpHS.UseVisualStyleBackColor = true;
            // 
            // imageList4
            // 
            this.imageList4.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList4.ImageStream")));
            this.imageList4.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList4.Images.SetKeyName(0, "bullets-steam-calc-24x24-culoare4_flip.png");
            this.imageList4.Images.SetKeyName(1, "bullets-steam-calc-24x24-culoare_rot.png");
            this.imageList4.Images.SetKeyName(2, "bullets-steam-calc-24x24-disabled2_flip.png");
            this.imageList4.Images.SetKeyName(3, "bullets-steam-calc-24x24-culoare3_flip.png");
            this.imageList4.Images.SetKeyName(4, "bullets-steam-calc-24x24-disabled1_flip.png");
            this.imageList4.Images.SetKeyName(5, "bullets-steam-calc-24x24-culoare2_flip.png");
            this.imageList4.Images.SetKeyName(6, "bullets-steam-calc-24x24-culoare1_flip.png");
            // 
            // imlIcons
            // 
            this.imlIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcons.ImageStream")));
            this.imlIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlIcons.Images.SetKeyName(0, "icon_disable.ico");
            this.imlIcons.Images.SetKeyName(1, "icon_error.ico");
            this.imlIcons.Images.SetKeyName(2, "icon_green.ico");
            this.imlIcons.Images.SetKeyName(3, "icon_running.ico");
            this.imlIcons.Images.SetKeyName(4, "icon_yellow.ico");
            this.imlIcons.Images.SetKeyName(5, "run.ico");
            this.imlIcons.Images.SetKeyName(6, "runblue.ico");
            this.imlIcons.Images.SetKeyName(7, "runred.ico");
            this.imlIcons.Images.SetKeyName(8, "runyellow.ico");
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnHelp.BackColor = System.Drawing.SystemColors.Control;
            this.btnHelp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnHelp.Location = new System.Drawing.Point(5, 415);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(60, 23);
            this.btnHelp.TabIndex = 4;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = false;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOK.Location = new System.Drawing.Point(594, 415);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Location = new System.Drawing.Point(675, 415);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnUMSystem
            // 
            this.btnUMSystem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUMSystem.AutoEllipsis = true;
            this.btnUMSystem.BackColor = System.Drawing.SystemColors.Control;
            this.btnUMSystem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnUMSystem.Location = new System.Drawing.Point(80, 415);
            this.btnUMSystem.Name = "btnUMSystem";
            this.btnUMSystem.Size = new System.Drawing.Size(85, 23);
            this.btnUMSystem.TabIndex = 5;
            this.btnUMSystem.Text = "UM System ->";
            this.btnUMSystem.UseVisualStyleBackColor = false;
            this.btnUMSystem.Click += new System.EventHandler(this.btnUMSystem_Click);
            // 
            // mnuUMSystem
            // 
            this.mnuUMSystem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itmMetricUM,
            this.itmEnglishUM});
            this.mnuUMSystem.Name = "mnuUMSystem";
            this.mnuUMSystem.ShowCheckMargin = true;
            this.mnuUMSystem.ShowImageMargin = false;
            this.mnuUMSystem.Size = new System.Drawing.Size(119, 48);
            // 
            // itmMetricUM
            // 
            this.itmMetricUM.Checked = true;
            this.itmMetricUM.CheckOnClick = true;
            this.itmMetricUM.CheckState = System.Windows.Forms.CheckState.Checked;
            this.itmMetricUM.Name = "itmMetricUM";
            this.itmMetricUM.Size = new System.Drawing.Size(118, 22);
            this.itmMetricUM.Text = "Metric";
            this.itmMetricUM.ToolTipText = "Metric Units of Measure System";
            this.itmMetricUM.Click += new System.EventHandler(this.itmMetricUM_Click);
            // 
            // itmEnglishUM
            // 
            this.itmEnglishUM.CheckOnClick = true;
            this.itmEnglishUM.Name = "itmEnglishUM";
            this.itmEnglishUM.Size = new System.Drawing.Size(118, 22);
            this.itmEnglishUM.Text = "English";
            this.itmEnglishUM.ToolTipText = "English Units of Measure System";
            this.itmEnglishUM.Click += new System.EventHandler(this.itmEnglishUM_Click);
            // 
            // lblUMSystem
            // 
            this.lblUMSystem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblUMSystem.AutoSize = true;
            this.lblUMSystem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblUMSystem.Location = new System.Drawing.Point(171, 420);
            this.lblUMSystem.Name = "lblUMSystem";
            this.lblUMSystem.Size = new System.Drawing.Size(61, 13);
            this.lblUMSystem.TabIndex = 7;
            this.lblUMSystem.Text = "UM System";
            // 
            // pbTop
            // 
            this.pbTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbTop.Image = ((System.Drawing.Image)(resources.GetObject("pbTop.Image")));
            this.pbTop.Location = new System.Drawing.Point(0, 0);
            this.pbTop.Name = "pbTop";
            this.pbTop.Size = new System.Drawing.Size(753, 35);
            this.pbTop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbTop.TabIndex = 8;
            this.pbTop.TabStop = false;
            // 
            // btnFindFormulas
            // 
            this.btnFindFormulas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFindFormulas.AutoEllipsis = true;
            this.btnFindFormulas.BackColor = System.Drawing.SystemColors.Control;
            this.btnFindFormulas.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnFindFormulas.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFindFormulas.Location = new System.Drawing.Point(238, 415);
            this.btnFindFormulas.Name = "btnFindFormulas";
            this.btnFindFormulas.Size = new System.Drawing.Size(91, 23);
            this.btnFindFormulas.TabIndex = 5;
            this.btnFindFormulas.Text = "Find formulas ...";
            this.btnFindFormulas.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnFindFormulas.UseVisualStyleBackColor = false;
            this.btnFindFormulas.Click += new System.EventHandler(this.btnFindFormulas_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Background - Green.png");
            this.imageList1.Images.SetKeyName(1, "Background - Blue.png");
            this.imageList1.Images.SetKeyName(2, "Background - Cyan.png");
            this.imageList1.Images.SetKeyName(3, "Background - Orange.png");
            // 
            // FunctionsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(753, 442);
            this.Controls.Add(this.pbTop);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblUMSystem);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnUMSystem);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnFindFormulas);
            this.Controls.Add(this.tbFunctions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FunctionsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Steam Calculator by Northwind Thermal Ltd.";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FunctionsDialog_HelpRequested);
            this.tbFunctions.ResumeLayout(false);
            this.mnuUMSystem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbTop)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region Public functions

        /// <summary>
        /// Creates only the designer controls; the tab pages stay empty until Init builds their
        /// FunctionUC instances.
        /// </summary>
        public FunctionsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The catch rethrows unchanged, so its only effect together with finally is that
        /// _initializing is reset before the exception leaves.
        /// </summary>
        public void Init(object hostApplication)
        {
            try
            {
                _initializing = true;
                _xlsApplication = hostApplication as Excel.Application;

                // Must come before SetUM, which reads Globals.CurrentUMSystemID to check the menu
                // item and set the label.
                Options.ReadUserOptions();
                InitTabs();
                SetUM();
                helpProvider.HelpNamespace = Globals.HelpFilePath;
                this.Text += " -Evaluation Version.";

                // Flags slots 3 to 11 (TP, TH, TS, TX, PU, PV, TU, TV, HS), leaving PH, PS and PX
                // unflagged; this has to follow InitTabs, because before it the slots are null.
                _fctControls[3].IsEval = true;
                _fctControls[4].IsEval = true;
                _fctControls[5].IsEval = true;
                _fctControls[6].IsEval = true;
                _fctControls[7].IsEval = true;
                _fctControls[8].IsEval = true;
                _fctControls[9].IsEval = true;
                _fctControls[10].IsEval = true;
                _fctControls[11].IsEval = true;
            }
            catch
            {
                throw;
            }
            finally
            {
                _initializing = false;
            }
        }

        /// <summary>
        /// Each block repeats one recipe: create the control, place it on its tab, give it a cloned
        /// Font so it owns its own font object, dock it to fill the page, then describe a Function
        /// by name, description and two inputs taken from Globals.ParametersDictionary by key.
        /// Going by the descriptions, key 0 is temperature, 1 pressure, 2 enthalpy, 3 entropy, 4
        /// steam quality, 6 internal energy and 9 specific volume. FunctionUC.Init is called last,
        /// once the Function is complete.
        /// </summary>
        private void InitTabs()
        {
            _fctControls[0] = new FunctionUC();
            tpPH.Controls.Add(_fctControls[0]);
            _fctControls[0].Font = (Font)this.btnCancel.Font.Clone();
            _fctControls[0].Dock = DockStyle.Fill;
            Function f = new Function();
            f.Name = "SCPH";
            f.Description = "Calculates the steam properties at the specified pressure and enthaply.";
            f.Parameters.Add(Globals.ParametersDictionary[1].Copy());
            f.Parameters.Add(Globals.ParametersDictionary[2].Copy());
            // Looks up keys 0 to Count-1, so the dictionary's keys must be exactly those
            // consecutive integers for every entry to be added once as an output.
            for (int i = 0; i < Globals.ParametersDictionary.Count; i++)
                f.Outputs.Add(Globals.ParametersDictionary[i].Copy());
            _fctControls[0].Init(f, _xlsApplication);

            _fctControls[1] = new FunctionUC();
            tpPS.Controls.Add(_fctControls[1]);
            _fctControls[1].Font = (Font)btnCancel.Font.Clone();
            _fctControls[1].Dock = DockStyle.Fill;
            f = new Function();
            f.Name = "SCPS";
            f.Description = "Calculates the steam properties at the specified pressure and entropy.";
            f.Parameters.Add(Globals.ParametersDictionary[1].Copy());
            f.Parameters.Add(Globals.ParametersDictionary[3].Copy());
            for (int i = 0; i < Globals.ParametersDictionary.Count; i++)
                f.Outputs.Add(Globals.ParametersDictionary[i].Copy());
            _fctControls[1].Init(f, _xlsApplication);

            _fctControls[2] = new FunctionUC();
            tpPX.Controls.Add(_fctControls[2]);
            _fctControls[2].Font = (Font)btnCancel.Font.Clone();
            _fctControls[2].Dock = DockStyle.Fill;
            f = new Function();
            f.Name = "SCPX";
            f.Description = "Calculates the saturated steam properties at the specified pressure and steam quality.";
            // PX lowers the pressure input's upper limit; the limit is set on the Copy() result,
            // not on the dictionary entry.
            Parameter p = Globals.ParametersDictionary[1].Copy();
            p.MaxValidMetric = 22064;
            // The English limit is derived from the metric one, so only the metric number needs
            // editing.
            p.MaxValidEnglish = ZalneRio.UMSConverter.PressureTo(p.MaxValidMetric, (int)ZalneRio.UnitsMeasurementSystems.English);
            f.Parameters.Add(p);
            f.Parameters.Add(Globals.ParametersDictionary[4].Copy());
            for (int i = 0; i < Globals.ParametersDictionary.Count; i++)
                f.Outputs.Add(Globals.ParametersDictionary[i].Copy());
            _fctControls[2].Init(f, _xlsApplication);

            _fctControls[3] = new FunctionUC();
            tpTP.Controls.Add(_fctControls[3]);
            _fctControls[3].Font = (Font)btnCancel.Font.Clone();
            _fctControls[3].Dock = DockStyle.Fill;
            f = new Function();
            f.Name = "SCTP";
            f.Description = "Calculates the steam properties at the specified temperature and pressure.";
            // TP raises the temperature input's metric limit; the English limit goes through
            // TemperatureTo, the temperature counterpart of PressureTo.
            Parameter p1 = Globals.ParametersDictionary[0].Copy();
            p1.MaxValidMetric = 2000;
            p1.MaxValidEnglish = ZalneRio.UMSConverter.TemperatureTo(p1.MaxValidMetric, (int)ZalneRio.UnitsMeasurementSystems.English);
            f.Parameters.Add(p1);
            f.Parameters.Add(Globals.ParametersDictionary[1].Copy());
            for (int i = 0; i < Globals.ParametersDictionary.Count; i++)
                f.Outputs.Add(Globals.ParametersDictionary[i].Copy());
            _fctControls[3].Init(f, _xlsApplication);

            _fctControls[4] = new FunctionUC();
            // Here the font is set before the control is added to its page, unlike the other
            // blocks; the final state of the control is the same.
            _fctControls[4].Font = (Font)btnCancel.Font.Clone();
            tpTH.Controls.Add(_fctControls[4]);
            _fctControls[4].Dock = DockStyle.Fill;
            f = new Function();
            f.Name = "SCTH";
            f.Description = "Calculates the steam properties at the specified temperature and enthaply.";
            f.Parameters.Add(Globals.ParametersDictionary[0].Copy());
            f.Parameters.Add(Globals.ParametersDictionary[2].Copy());
            for (int i = 0; i < Globals.ParametersDictionary.Count; i++)
                f.Outputs.Add(Globals.ParametersDictionary[i].Copy());
            _fctControls[4].Init(f, _xlsApplication);

            _fctControls[5] = new FunctionUC();
            tpTS.Controls.Add(_fctControls[5]);
            _fctControls[5].Font = (Font)btnCancel.Font.Clone();
            _fctControls[5].Dock = DockStyle.Fill;
            f = new Function();
            f.Name = "SCTS";
            f.Description = "Calculates the steam properties at the specified temperature and entropy.";
            f.Parameters.Add(Globals.ParametersDictionary[0].Copy());
            f.Parameters.Add(Globals.ParametersDictionary[3].Copy());
            for (int i = 0; i < Globals.ParametersDictionary.Count; i++)
                f.Outputs.Add(Globals.ParametersDictionary[i].Copy());
            _fctControls[5].Init(f, _xlsApplication);

            _fctControls[6] = new FunctionUC();
            tpTX.Controls.Add(_fctControls[6]);
            _fctControls[6].Font = (Font)this.Font.Clone();
            _fctControls[6].Dock = DockStyle.Fill;
            f = new Function();
            f.Name = "SCTX";
            f.Description = "Calculates the saturated steam properties at the specified temperature and steam quality.";
            // p1 is reused for a new copy of key 0, so the limit set for TP is not carried over to
            // TX.
            p1 = Globals.ParametersDictionary[0].Copy();
            p1.MaxValidMetric = 373.946;
            p1.MaxValidEnglish = ZalneRio.UMSConverter.TemperatureTo(p1.MaxValidMetric, (int)ZalneRio.UnitsMeasurementSystems.English);
            f.Parameters.Add(p1);
            f.Parameters.Add(Globals.ParametersDictionary[4].Copy());
            for (int i = 0; i < Globals.ParametersDictionary.Count; i++)
                f.Outputs.Add(Globals.ParametersDictionary[i].Copy());
            _fctControls[6].Init(f, _xlsApplication);

            _fctControls[7] = new FunctionUC();
            tpPU.Controls.Add(_fctControls[7]);
            _fctControls[7].Font = (Font)this.Font.Clone();
            _fctControls[7].Dock = DockStyle.Fill;
            f = new Function();
            f.Name = "SCPU";
            f.Description = "Calculates steam properties at the specified pressure and internal energy.";
            f.Parameters.Add(Globals.ParametersDictionary[1].Copy());
            f.Parameters.Add(Globals.ParametersDictionary[6].Copy());
            for (int i = 0; i < Globals.ParametersDictionary.Count; i++)
                f.Outputs.Add(Globals.ParametersDictionary[i].Copy());
            _fctControls[7].Init(f, _xlsApplication);

            _fctControls[8] = new FunctionUC();
            tpPV.Controls.Add(_fctControls[8]);
            _fctControls[8].Font = (Font)this.Font.Clone();
            _fctControls[8].Dock = DockStyle.Fill;
            f = new Function();
            f.Name = "SCPV";
            f.Description = "Calculates steam properties at the specified pressure and specific volume.";
            f.Parameters.Add(Globals.ParametersDictionary[1].Copy());
            f.Parameters.Add(Globals.ParametersDictionary[9].Copy());
            for (int i = 0; i < Globals.ParametersDictionary.Count; i++)
                f.Outputs.Add(Globals.ParametersDictionary[i].Copy());
            _fctControls[8].Init(f, _xlsApplication);

            _fctControls[9] = new FunctionUC();
            tpTU.Controls.Add(_fctControls[9]);
            _fctControls[9].Font = (Font)this.Font.Clone();
            _fctControls[9].Dock = DockStyle.Fill;
            f = new Function();
            f.Name = "SCTU";
            f.Description = "Calculates steam properties at the specified temperature and internal energy.";
            f.Parameters.Add(Globals.ParametersDictionary[0].Copy());
            f.Parameters.Add(Globals.ParametersDictionary[6].Copy());
            for (int i = 0; i < Globals.ParametersDictionary.Count; i++)
                f.Outputs.Add(Globals.ParametersDictionary[i].Copy());
            _fctControls[9].Init(f, _xlsApplication);

            _fctControls[10] = new FunctionUC();
            tpTV.Controls.Add(_fctControls[10]);
            _fctControls[10].Font = (Font)this.Font.Clone();
            _fctControls[10].Dock = DockStyle.Fill;
            f = new Function();
            f.Name = "SCTV";
            f.Description = "Calculates steam properties at the specified temperature and specific volume.";
            f.Parameters.Add(Globals.ParametersDictionary[0].Copy());
            f.Parameters.Add(Globals.ParametersDictionary[9].Copy());
            for (int i = 0; i < Globals.ParametersDictionary.Count; i++)
                f.Outputs.Add(Globals.ParametersDictionary[i].Copy());
            _fctControls[10].Init(f, _xlsApplication);

            _fctControls[11] = new FunctionUC();
            tpHS.Controls.Add(_fctControls[11]);
            _fctControls[11].Font = (Font)this.Font.Clone();
            _fctControls[11].Dock = DockStyle.Fill;
            f = new Function();
            f.Name = "SCHS";
            f.Description = "Calculates steam properties at the specified enthalpy and entropy.";
            f.Parameters.Add(Globals.ParametersDictionary[2].Copy());
            f.Parameters.Add(Globals.ParametersDictionary[3].Copy());
            for (int i = 0; i < Globals.ParametersDictionary.Count; i++)
                f.Outputs.Add(Globals.ParametersDictionary[i].Copy());
            _fctControls[11].Init(f, _xlsApplication);
        }
        #endregion

        #region Private functions
        /// <summary>
        /// Any ID other than SI counts as English. For example, an SI ID checks Metric, unchecks
        /// English and sets the label to "Metric"; every other value does the reverse. Both items
        /// have CheckOnClick, so clicking an already checked item first unchecks it, and setting
        /// Checked here restores a consistent pair.
        /// </summary>
        private void SetUM()
        {
            int umSystemID = Globals.CurrentUMSystemID;
            itmMetricUM.Checked = umSystemID == (int)ZalneRio.UnitsMeasurementSystems.SI;
            itmEnglishUM.Checked = umSystemID != (int)ZalneRio.UnitsMeasurementSystems.SI;
            lblUMSystem.Text = umSystemID == (int)ZalneRio.UnitsMeasurementSystems.SI ? "Metric" : "English";
            if (!_initializing)
                for (int i = 0; i < _fctControls.Length; i++)
                    _fctControls[i].RefreshUM();

        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Opens the menu at the button's right edge, level with its top (x = Width, y = 0 in
        /// button coordinates).
        /// </summary>
        private void btnUMSystem_Click(object sender, System.EventArgs e)
        {
            mnuUMSystem.Show(btnUMSystem, btnUMSystem.Width, 0);
        }

        /// <summary>
        /// The global ID is changed before saving so that WriteUserOptions stores the new choice,
        /// and SetUM then refreshes every tab control's display.
        /// </summary>
        private void itmMetricUM_Click(object sender, EventArgs e)
        {
            Globals.CurrentUMSystemID = (int)ZalneRio.UnitsMeasurementSystems.SI;
            Options.WriteUserOptions();
            SetUM();
        }

        private void itmEnglishUM_Click(object sender, EventArgs e)
        {
            Globals.CurrentUMSystemID = (int)ZalneRio.UnitsMeasurementSystems.English;
            Options.WriteUserOptions();
            SetUM();
        }

        /// <summary>
        /// Any failure while opening help, such as a missing help file, is swallowed, so the click
        /// then does nothing.
        /// </summary>
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The keyword overload opens the topic (HelpNavigator.Topic) and is the one Mono implements.
                Help.ShowHelp(
                    this,
                    helpProvider.HelpNamespace,
                    "HowToUseUserInterface.htm");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Every page is asked to write its formulas. A failure on one page is shown to the user and
        /// the remaining pages still run; the dialog closes in all cases.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Runs in slot order, so formulas are written PH, PS, PX, TP and so on, whatever tab
            // is selected.
            for (int i = 0; i < _fctControls.Length; i++)
            {
                try
                {
                    _fctControls[i].PutFormulas();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Steam Calculator");
                }
            }
            Close();
        }

        /// <summary>
        /// btnCancel also carries DialogResult.Cancel, which ends a modal session; Close makes the
        /// button work when the dialog is shown without ShowDialog too.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Raised by F1 and by the caption Help button, which the form shows because HelpButton is
        /// set and both the minimize and maximize boxes are off; it opens the same topic as
        /// btnHelp.
        /// </summary>
        private void FunctionsDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            try
            {
                // The keyword overload opens the topic (HelpNavigator.Topic) and is the one Mono implements.
                Help.ShowHelp(
                    this,
                    helpProvider.HelpNamespace,
                    "HowToUseUserInterface.htm");
            }
            catch
            {
            }
        }

        private void tbFunctions_DrawItem(object sender, DrawItemEventArgs e)
        {
        }

        /// <summary>
        /// Every click creates a new FindFormulas; Show(this) makes it a modeless window owned by
        /// this dialog, so it closes when the dialog closes.
        /// </summary>
        private void btnFindFormulas_Click(object sender, EventArgs e)
        {
            FindFormulas ff = new FindFormulas();
            ff.Init(_xlsApplication);
            ff.Show(this);
        }

        #endregion
    }
}

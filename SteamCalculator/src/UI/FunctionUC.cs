/*
 * Provides a two-input calculator panel that evaluates one steam-property function for every one
 * of its outputs and shows the region. Init binds a Function description to the labels, builds one
 * output row per output and looks up the matching engine methods by reflection. Each input comes
 * from either a typed value or a host-workbook cell. Any edit, radio toggle, cell pick or relevant
 * SheetChange runs Calculate, which reads both inputs, asks the engine for the region and then for
 * each output value. PutFormulas writes equivalent worksheet formulas into the destination cells
 * the user chose for each output.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using ZalneRio;
using Excel = Microsoft.Office.Interop.Excel;


namespace SteamCalculator.UI
{
	/// <summary>
	/// User control for displaying input and output for functions.
	/// </summary>
	public class FunctionUC : System.Windows.Forms.UserControl
	{

        #region Constants and declarations

        /// <summary>
        /// Shown in an output box when the inputs cannot be read, when the engine call throws or
        /// when it returns NaN.
        /// </summary>
        const string INVALID_OUTPUT_STRING = "#Value";
        /// <summary>
        /// Shown in the region label when the inputs cannot be read, when the region call throws or
        /// when it returns blank text.
        /// </summary>
        const string INVALID_REGION_STRING = "Undetermined";
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox gbOutput;
		private System.Windows.Forms.GroupBox gbInput;
		private System.Windows.Forms.Panel pnlInput2;
		private System.Windows.Forms.Button btnI2Browse;
		private System.Windows.Forms.TextBox txtI2Cell;
		private System.Windows.Forms.RadioButton rbI2Cell;
		private System.Windows.Forms.RadioButton rbI2Value;
		private System.Windows.Forms.Panel pnlInput1;
		private System.Windows.Forms.Button btnI1Browse;
		private System.Windows.Forms.TextBox txtI1Cell;
		private System.Windows.Forms.RadioButton rbI1Cell;
		private System.Windows.Forms.RadioButton rbI1Value;
		private System.Windows.Forms.Label lblInput2;
		private System.Windows.Forms.Label lblInput1;
		private System.Windows.Forms.Label lblInput1UM;
		private System.Windows.Forms.Label lblInput2UM;
        private System.Windows.Forms.ImageList imlIcons;
		private NumericTextbox txtI2Value;
		private NumericTextbox txtI1Value;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblValidInput2;
		private System.Windows.Forms.Label lblValidInput1;
		private System.Windows.Forms.GroupBox gbRegion;
		private System.Windows.Forms.Label lblRegion;
		private System.Windows.Forms.Label lblRegionDescr;
		private System.Windows.Forms.Label lblI1CellValue;
		private System.Windows.Forms.Label lblI2CellValue;
		private System.Windows.Forms.ErrorProvider errorProvider1;
	    private LabelGradient lblDescr;
        private Panel pnlOutputs;
        private ImageList imageList1;
        private ToolTip toolTip1;
        private LinkLabel lblEvalMessage;
        private Label lblRegionHelp;
        private LabelGradient labelGradient1;
        private LabelGradient lblFormulaToCell;
        private LabelGradient lblResultsLabel;
		
        //Local
        protected TextBox[] _txtOutputNames;
        /// <summary>
        /// Parallel arrays, each of length Outputs.Count and filled by Init. One index i addresses
        /// the name box, result box, destination-cell box and browse button of the same output row.
        /// </summary>
        protected TextBox[] _txtOutputVals;
        protected Button[] _btnBrowseCells;
        protected TextBox[] _txtRefCells;

	    /// <summary>
	    /// Null when Init receives no host application. PickRange and GetRange then return null,
	    /// and no SheetChange handler is attached.
	    /// </summary>
	    protected Excel.Application _xlApp = null;
        private Function _function;
	    /// <summary>
	    /// Init resolves this from the engine type under the function's own name. Calculate invokes
	    /// it once per output with four arguments.
	    /// </summary>
	    protected MethodInfo _methodInfo = null; //Function method to call
	    /// <summary>
	    /// Init resolves this as "GetRegion" followed by the function name. If no such method
	    /// exists, it stays null and Calculate falls back to the undetermined region text.
	    /// </summary>
	    protected MethodInfo _methodInfoGetRegion = null; //Function method to call		
	    protected SteamCalculatorEngine _zalneRio = null;
	    /// <summary>
	    /// Backing field for Initializing. While it is true, RefreshUM skips its closing Calculate.
	    /// </summary>
	    private bool _initializing = false;
        /// <summary>
        /// Passed for every optional COM argument so the interop calls use Excel's defaults.
        /// </summary>
        protected object _missingParam = Type.Missing;

        #endregion


        #region Construction, Destruction

        public FunctionUC()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Designer components such as the image lists, error provider and tooltip are released
        /// only on explicit disposal. Child controls are disposed by the base class.
        /// </summary>
        protected override void Dispose (bool disposing)
		{
		    if (disposing && components != null) 
			{
				components.Dispose();
			}
            base.Dispose(disposing);			
		}

		#endregion

        
        #region Designer generated code		

		/// <summary>
		/// Lays out the fixed parts: two input panels that each switch between a typed value and a
		/// cell reference, the region box and an empty scrolling output panel that Init fills at
		/// run time.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FunctionUC));
            this.gbOutput = new System.Windows.Forms.GroupBox();
            this.lblFormulaToCell = new SteamCalculator.UI.LabelGradient();
            this.lblResultsLabel = new SteamCalculator.UI.LabelGradient();
            this.labelGradient1 = new SteamCalculator.UI.LabelGradient();
            this.pnlOutputs = new System.Windows.Forms.Panel();
            this.gbInput = new System.Windows.Forms.GroupBox();
            this.lblValidInput2 = new System.Windows.Forms.Label();
            this.lblValidInput1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pnlInput2 = new System.Windows.Forms.Panel();
            this.lblI2CellValue = new System.Windows.Forms.Label();
            this.txtI2Value = new SteamCalculator.UI.NumericTextbox();
            this.btnI2Browse = new System.Windows.Forms.Button();
            this.txtI2Cell = new System.Windows.Forms.TextBox();
            this.rbI2Cell = new System.Windows.Forms.RadioButton();
            this.rbI2Value = new System.Windows.Forms.RadioButton();
            this.pnlInput1 = new System.Windows.Forms.Panel();
            this.lblI1CellValue = new System.Windows.Forms.Label();
            this.txtI1Value = new SteamCalculator.UI.NumericTextbox();
            this.btnI1Browse = new System.Windows.Forms.Button();
            this.txtI1Cell = new System.Windows.Forms.TextBox();
            this.rbI1Cell = new System.Windows.Forms.RadioButton();
            this.rbI1Value = new System.Windows.Forms.RadioButton();
            this.lblInput2UM = new System.Windows.Forms.Label();
            this.lblInput2 = new System.Windows.Forms.Label();
            this.lblInput1UM = new System.Windows.Forms.Label();
            this.lblInput1 = new System.Windows.Forms.Label();
            this.imlIcons = new System.Windows.Forms.ImageList(this.components);
            this.gbRegion = new System.Windows.Forms.GroupBox();
            this.lblRegionHelp = new System.Windows.Forms.Label();
            this.lblRegion = new System.Windows.Forms.Label();
            this.lblRegionDescr = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblEvalMessage = new System.Windows.Forms.LinkLabel();
            this.lblDescr = new SteamCalculator.UI.LabelGradient();
            this.gbOutput.SuspendLayout();
            this.gbInput.SuspendLayout();
            this.pnlInput2.SuspendLayout();
            this.pnlInput1.SuspendLayout();
            this.gbRegion.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // gbOutput
            // 
            this.gbOutput.Controls.Add(this.lblFormulaToCell);
            this.gbOutput.Controls.Add(this.lblResultsLabel);
            this.gbOutput.Controls.Add(this.labelGradient1);
            this.gbOutput.Controls.Add(this.pnlOutputs);
            this.gbOutput.Location = new System.Drawing.Point(310, 44);
            this.gbOutput.Name = "gbOutput";
            this.gbOutput.Size = new System.Drawing.Size(407, 290);
            this.gbOutput.TabIndex = 2;
            this.gbOutput.TabStop = false;
            this.gbOutput.Text = "Output";
            // 
            // lblFormulaToCell
            // 
            this.lblFormulaToCell.BorderStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.lblFormulaToCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFormulaToCell.GradientColorTwo = System.Drawing.Color.Ivory;
            this.lblFormulaToCell.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.lblFormulaToCell.Location = new System.Drawing.Point(294, 13);
            this.lblFormulaToCell.Name = "lblFormulaToCell";
            this.lblFormulaToCell.Size = new System.Drawing.Size(107, 21);
            this.lblFormulaToCell.TabIndex = 33;
            this.lblFormulaToCell.Text = "Formula to cell";
            this.lblFormulaToCell.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblResultsLabel
            // 
            this.lblResultsLabel.BorderStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.lblResultsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResultsLabel.GradientColorTwo = System.Drawing.Color.Ivory;
            this.lblResultsLabel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.lblResultsLabel.Location = new System.Drawing.Point(221, 13);
            this.lblResultsLabel.Name = "lblResultsLabel";
            this.lblResultsLabel.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.lblResultsLabel.Size = new System.Drawing.Size(67, 21);
            this.lblResultsLabel.TabIndex = 32;
            this.lblResultsLabel.Text = "Results";
            this.lblResultsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelGradient1
            // 
            this.labelGradient1.BorderStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.labelGradient1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelGradient1.GradientColorTwo = System.Drawing.Color.Ivory;
            this.labelGradient1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.labelGradient1.Location = new System.Drawing.Point(6, 13);
            this.labelGradient1.Name = "labelGradient1";
            this.labelGradient1.Size = new System.Drawing.Size(209, 21);
            this.labelGradient1.TabIndex = 31;
            this.labelGradient1.Text = "Property";
            this.labelGradient1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelGradient1.Click += new System.EventHandler(this.labelGradient1_Click);
            // 
            // pnlOutputs
            // 
            this.pnlOutputs.AutoScroll = true;
            this.pnlOutputs.BackColor = System.Drawing.SystemColors.Window;
            this.pnlOutputs.Location = new System.Drawing.Point(6, 37);
            this.pnlOutputs.Name = "pnlOutputs";
            this.pnlOutputs.Size = new System.Drawing.Size(395, 250);
            this.pnlOutputs.TabIndex = 30;
            // 
            // gbInput
            // 
            this.gbInput.Controls.Add(this.lblValidInput2);
            this.gbInput.Controls.Add(this.lblValidInput1);
            this.gbInput.Controls.Add(this.groupBox1);
            this.gbInput.Controls.Add(this.pnlInput2);
            this.gbInput.Controls.Add(this.pnlInput1);
            this.gbInput.Controls.Add(this.lblInput2UM);
            this.gbInput.Controls.Add(this.lblInput2);
            this.gbInput.Controls.Add(this.lblInput1UM);
            this.gbInput.Controls.Add(this.lblInput1);
            this.gbInput.Location = new System.Drawing.Point(7, 44);
            this.gbInput.Name = "gbInput";
            this.gbInput.Size = new System.Drawing.Size(297, 229);
            this.gbInput.TabIndex = 1;
            this.gbInput.TabStop = false;
            this.gbInput.Text = "Input";
            // 
            // lblValidInput2
            // 
            this.lblValidInput2.AutoSize = true;
            this.lblValidInput2.Location = new System.Drawing.Point(6, 211);
            this.lblValidInput2.Name = "lblValidInput2";
            this.lblValidInput2.Size = new System.Drawing.Size(49, 13);
            this.lblValidInput2.TabIndex = 7;
            this.lblValidInput2.Text = "message";
            // 
            // lblValidInput1
            // 
            this.lblValidInput1.AutoSize = true;
            this.lblValidInput1.Location = new System.Drawing.Point(6, 95);
            this.lblValidInput1.Name = "lblValidInput1";
            this.lblValidInput1.Size = new System.Drawing.Size(49, 13);
            this.lblValidInput1.TabIndex = 7;
            this.lblValidInput1.Text = "message";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(4, 112);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(280, 2);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // pnlInput2
            // 
            this.pnlInput2.Controls.Add(this.lblI2CellValue);
            this.pnlInput2.Controls.Add(this.txtI2Value);
            this.pnlInput2.Controls.Add(this.btnI2Browse);
            this.pnlInput2.Controls.Add(this.txtI2Cell);
            this.pnlInput2.Controls.Add(this.rbI2Cell);
            this.pnlInput2.Controls.Add(this.rbI2Value);
            this.pnlInput2.Location = new System.Drawing.Point(99, 121);
            this.pnlInput2.Name = "pnlInput2";
            this.pnlInput2.Size = new System.Drawing.Size(185, 77);
            this.pnlInput2.TabIndex = 5;
            // 
            // lblI2CellValue
            // 
            this.lblI2CellValue.Location = new System.Drawing.Point(55, 57);
            this.lblI2CellValue.Name = "lblI2CellValue";
            this.lblI2CellValue.Size = new System.Drawing.Size(93, 13);
            this.lblI2CellValue.TabIndex = 6;
            this.lblI2CellValue.Text = "123.123";
            this.lblI2CellValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtI2Value
            // 
            this.txtI2Value.Location = new System.Drawing.Point(82, 9);
            this.txtI2Value.Name = "txtI2Value";
            this.txtI2Value.Size = new System.Drawing.Size(95, 20);
            this.txtI2Value.TabIndex = 1;
            this.txtI2Value.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtI2Value.TextChanged += new System.EventHandler(this.txtI2Value_TextChanged);
            // 
            // btnI2Browse
            // 
            this.btnI2Browse.Image = ((System.Drawing.Image)(resources.GetObject("btnI2Browse.Image")));
            this.btnI2Browse.Location = new System.Drawing.Point(154, 34);
            this.btnI2Browse.Name = "btnI2Browse";
            this.btnI2Browse.Size = new System.Drawing.Size(23, 21);
            this.btnI2Browse.TabIndex = 4;
            this.btnI2Browse.Text = "button6";
            this.btnI2Browse.UseVisualStyleBackColor = true;
            this.btnI2Browse.Click += new System.EventHandler(this.btnI2Browse_Click);
            // 
            // txtI2Cell
            // 
            this.txtI2Cell.Location = new System.Drawing.Point(82, 34);
            this.txtI2Cell.Name = "txtI2Cell";
            this.txtI2Cell.Size = new System.Drawing.Size(66, 20);
            this.txtI2Cell.TabIndex = 3;
            this.txtI2Cell.TextChanged += new System.EventHandler(this.txtI2Cell_TextChanged);
            // 
            // rbI2Cell
            // 
            this.rbI2Cell.AutoSize = true;
            this.rbI2Cell.Location = new System.Drawing.Point(9, 32);
            this.rbI2Cell.Name = "rbI2Cell";
            this.rbI2Cell.Size = new System.Drawing.Size(42, 17);
            this.rbI2Cell.TabIndex = 2;
            this.rbI2Cell.Text = "Cell";
            this.rbI2Cell.UseVisualStyleBackColor = true;
            // 
            // rbI2Value
            // 
            this.rbI2Value.AutoSize = true;
            this.rbI2Value.Checked = true;
            this.rbI2Value.Location = new System.Drawing.Point(9, 9);
            this.rbI2Value.Name = "rbI2Value";
            this.rbI2Value.Size = new System.Drawing.Size(52, 17);
            this.rbI2Value.TabIndex = 0;
            this.rbI2Value.TabStop = true;
            this.rbI2Value.Text = "Value";
            this.rbI2Value.UseVisualStyleBackColor = true;
            this.rbI2Value.CheckedChanged += new System.EventHandler(this.rbI2Value_CheckedChanged);
            // 
            // pnlInput1
            // 
            this.pnlInput1.Controls.Add(this.lblI1CellValue);
            this.pnlInput1.Controls.Add(this.txtI1Value);
            this.pnlInput1.Controls.Add(this.btnI1Browse);
            this.pnlInput1.Controls.Add(this.txtI1Cell);
            this.pnlInput1.Controls.Add(this.rbI1Cell);
            this.pnlInput1.Controls.Add(this.rbI1Value);
            this.pnlInput1.Location = new System.Drawing.Point(99, 14);
            this.pnlInput1.Name = "pnlInput1";
            this.pnlInput1.Size = new System.Drawing.Size(185, 77);
            this.pnlInput1.TabIndex = 4;
            // 
            // lblI1CellValue
            // 
            this.lblI1CellValue.Location = new System.Drawing.Point(55, 57);
            this.lblI1CellValue.Name = "lblI1CellValue";
            this.lblI1CellValue.Size = new System.Drawing.Size(93, 13);
            this.lblI1CellValue.TabIndex = 5;
            this.lblI1CellValue.Text = "123.123";
            this.lblI1CellValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtI1Value
            // 
            this.txtI1Value.Location = new System.Drawing.Point(82, 9);
            this.txtI1Value.Name = "txtI1Value";
            this.txtI1Value.Size = new System.Drawing.Size(95, 20);
            this.txtI1Value.TabIndex = 1;
            this.txtI1Value.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtI1Value.TextChanged += new System.EventHandler(this.txtI1Value_TextChanged);
            // 
            // btnI1Browse
            // 
            this.btnI1Browse.Image = ((System.Drawing.Image)(resources.GetObject("btnI1Browse.Image")));
            this.btnI1Browse.Location = new System.Drawing.Point(154, 34);
            this.btnI1Browse.Name = "btnI1Browse";
            this.btnI1Browse.Size = new System.Drawing.Size(23, 21);
            this.btnI1Browse.TabIndex = 4;
            this.btnI1Browse.Text = "button5";
            this.btnI1Browse.UseVisualStyleBackColor = true;
            this.btnI1Browse.Click += new System.EventHandler(this.btnI1Browse_Click);
            // 
            // txtI1Cell
            // 
            this.txtI1Cell.Location = new System.Drawing.Point(82, 34);
            this.txtI1Cell.Name = "txtI1Cell";
            this.txtI1Cell.Size = new System.Drawing.Size(66, 20);
            this.txtI1Cell.TabIndex = 3;
            this.txtI1Cell.TextChanged += new System.EventHandler(this.txtI1Cell_TextChanged);
            // 
            // rbI1Cell
            // 
            this.rbI1Cell.AutoSize = true;
            this.rbI1Cell.Location = new System.Drawing.Point(9, 32);
            this.rbI1Cell.Name = "rbI1Cell";
            this.rbI1Cell.Size = new System.Drawing.Size(42, 17);
            this.rbI1Cell.TabIndex = 2;
            this.rbI1Cell.Text = "Cell";
            this.rbI1Cell.UseVisualStyleBackColor = true;
            // 
            // rbI1Value
            // 
            this.rbI1Value.AutoSize = true;
            this.rbI1Value.Checked = true;
            this.rbI1Value.Location = new System.Drawing.Point(9, 9);
            this.rbI1Value.Name = "rbI1Value";
            this.rbI1Value.Size = new System.Drawing.Size(52, 17);
            this.rbI1Value.TabIndex = 0;
            this.rbI1Value.TabStop = true;
            this.rbI1Value.Text = "Value";
            this.rbI1Value.UseVisualStyleBackColor = true;
            this.rbI1Value.CheckedChanged += new System.EventHandler(this.rbI1Value_CheckedChanged);
            // 
            // lblInput2UM
            // 
            this.lblInput2UM.AutoSize = true;
            this.lblInput2UM.Location = new System.Drawing.Point(6, 149);
            this.lblInput2UM.Name = "lblInput2UM";
            this.lblInput2UM.Size = new System.Drawing.Size(24, 13);
            this.lblInput2UM.TabIndex = 0;
            this.lblInput2UM.Text = "UM";
            this.lblInput2UM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblInput2
            // 
            this.lblInput2.AutoSize = true;
            this.lblInput2.Location = new System.Drawing.Point(6, 131);
            this.lblInput2.Name = "lblInput2";
            this.lblInput2.Size = new System.Drawing.Size(67, 13);
            this.lblInput2.TabIndex = 0;
            this.lblInput2.Text = "Temperature";
            this.lblInput2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblInput1UM
            // 
            this.lblInput1UM.AutoSize = true;
            this.lblInput1UM.Location = new System.Drawing.Point(6, 45);
            this.lblInput1UM.Name = "lblInput1UM";
            this.lblInput1UM.Size = new System.Drawing.Size(24, 13);
            this.lblInput1UM.TabIndex = 0;
            this.lblInput1UM.Text = "UM";
            this.lblInput1UM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblInput1
            // 
            this.lblInput1.AutoSize = true;
            this.lblInput1.Location = new System.Drawing.Point(6, 27);
            this.lblInput1.Name = "lblInput1";
            this.lblInput1.Size = new System.Drawing.Size(48, 13);
            this.lblInput1.TabIndex = 0;
            this.lblInput1.Text = "Pressure";
            this.lblInput1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imlIcons
            // 
            this.imlIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcons.ImageStream")));
            this.imlIcons.TransparentColor = System.Drawing.Color.Transparent;
            this.imlIcons.Images.SetKeyName(0, "BrowseCell.JPG");
            // 
            // gbRegion
            // 
            this.gbRegion.Controls.Add(this.lblRegionHelp);
            this.gbRegion.Controls.Add(this.lblRegion);
            this.gbRegion.Controls.Add(this.lblRegionDescr);
            this.gbRegion.Location = new System.Drawing.Point(7, 276);
            this.gbRegion.Name = "gbRegion";
            this.gbRegion.Size = new System.Drawing.Size(297, 58);
            this.gbRegion.TabIndex = 3;
            this.gbRegion.TabStop = false;
            this.gbRegion.Text = "Region";
            // 
            // lblRegionHelp
            // 
            this.lblRegionHelp.Image = ((System.Drawing.Image)(resources.GetObject("lblRegionHelp.Image")));
            this.lblRegionHelp.Location = new System.Drawing.Point(8, 23);
            this.lblRegionHelp.Name = "lblRegionHelp";
            this.lblRegionHelp.Size = new System.Drawing.Size(18, 17);
            this.lblRegionHelp.TabIndex = 1;
            this.toolTip1.SetToolTip(this.lblRegionHelp, resources.GetString("lblRegionHelp.ToolTip"));
            // 
            // lblRegion
            // 
            this.lblRegion.AutoSize = true;
            this.lblRegion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRegion.Location = new System.Drawing.Point(139, 25);
            this.lblRegion.Name = "lblRegion";
            this.lblRegion.Size = new System.Drawing.Size(47, 13);
            this.lblRegion.TabIndex = 0;
            this.lblRegion.Text = "Region";
            // 
            // lblRegionDescr
            // 
            this.lblRegionDescr.AutoSize = true;
            this.lblRegionDescr.Location = new System.Drawing.Point(25, 25);
            this.lblRegionDescr.Name = "lblRegionDescr";
            this.lblRegionDescr.Size = new System.Drawing.Size(103, 13);
            this.lblRegionDescr.TabIndex = 0;
            this.lblRegionDescr.Text = "Region (IAPWS-97):";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList1.Images.SetKeyName(0, "helpFuschia.bmp");
            this.imageList1.Images.SetKeyName(1, "help.ico");
            this.imageList1.Images.SetKeyName(2, "help_Fuschia.bmp");
            this.imageList1.Images.SetKeyName(3, "help_Fuschia.bmp");
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 200;
            this.toolTip1.AutoPopDelay = 20000;
            this.toolTip1.InitialDelay = 10;
            this.toolTip1.ReshowDelay = 40;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip1.ToolTipTitle = "Region";
            // 
            // lblEvalMessage
            // 
            this.lblEvalMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblEvalMessage.Location = new System.Drawing.Point(0, 28);
            this.lblEvalMessage.Name = "lblEvalMessage";
            this.lblEvalMessage.Size = new System.Drawing.Size(723, 15);
            this.lblEvalMessage.TabIndex = 5;
            this.lblEvalMessage.TabStop = true;
            this.lblEvalMessage.Text = "Available only in Full version. Buy the FULL version from www.vendor.example";
            this.lblEvalMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblEvalMessage.Visible = false;
            this.lblEvalMessage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblEvalMessage_LinkClicked);
            // 
            // lblDescr
            // 
            this.lblDescr.BorderStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.lblDescr.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDescr.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDescr.GradientColorTwo = System.Drawing.Color.Ivory;
            this.lblDescr.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.lblDescr.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDescr.Location = new System.Drawing.Point(0, 0);
            this.lblDescr.Margin = new System.Windows.Forms.Padding(0);
            this.lblDescr.Name = "lblDescr";
            this.lblDescr.Padding = new System.Windows.Forms.Padding(4, 2, 2, 2);
            this.lblDescr.Size = new System.Drawing.Size(723, 28);
            this.lblDescr.TabIndex = 4;
            this.lblDescr.Text = "Calculates the steam properties at the specified temperature and entropy";
            this.lblDescr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FunctionUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblEvalMessage);
            this.Controls.Add(this.lblDescr);
            this.Controls.Add(this.gbRegion);
            this.Controls.Add(this.gbOutput);
            this.Controls.Add(this.gbInput);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FunctionUC";
            this.Size = new System.Drawing.Size(723, 340);
            this.gbOutput.ResumeLayout(false);
            this.gbInput.ResumeLayout(false);
            this.gbInput.PerformLayout();
            this.pnlInput2.ResumeLayout(false);
            this.pnlInput2.PerformLayout();
            this.pnlInput1.ResumeLayout(false);
            this.pnlInput1.PerformLayout();
            this.gbRegion.ResumeLayout(false);
            this.gbRegion.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion

		
		
		/// <summary>
		/// Binds the control to its function: labels, one output row per output, the engine
		/// methods to call and the host's SheetChange event.
		/// </summary>
		internal void Init(Function function, Excel.Application xlApp)
		{
			// Held true while fields are being bound. It is lowered before RefreshUM, so Init ends
			// with exactly one Calculate using the new function.
			Initializing = true;
			_function = function;
			_xlApp = xlApp;
			lblDescr.Text = _function.Description;
			// Only the first two Parameters entries are read, so the function must have at least
			// two parameters or this indexing throws.
			lblInput1.Text = _function.Parameters[0].Name;
			lblInput2.Text = _function.Parameters[1].Name;

			int n = _function.Outputs.Count;
			_txtOutputNames = new TextBox[n];
			_txtOutputVals = new TextBox[n];
			_btnBrowseCells = new Button[n];
			_txtRefCells = new TextBox[n];
			for (int i = 0; i < n; i++)
			{
				// Rows are stacked 23 pixels apart, so row 2 starts at y=46. About 11 rows fit in
				// the 250-pixel panel before it scrolls.
				int y = i * 23;
				_txtOutputNames[i] = new TextBox { Name = "txtOutputName" + i, ReadOnly = true, Location = new Point(0, y), Size = new Size(213, 20), TabStop = false };
				_txtOutputVals[i] = new TextBox { Name = "txtOutputVal" + i, ReadOnly = true, Location = new Point(215, y), Size = new Size(71, 20) };
				_txtRefCells[i] = new TextBox { Name = "txtRefCell" + i, Location = new Point(288, y), Size = new Size(66, 20) };
				// Reuses the first input's browse image and size and sits one pixel above its
				// row's text boxes. Tag carries the row index, which btnBrowseOutput_Click reads
				// back.
				_btnBrowseCells[i] = new Button { Name = "btnBrowseCell" + i, Image = btnI1Browse.Image, Location = new Point(356, y - 1), Size = btnI1Browse.Size, Tag = i };
				_btnBrowseCells[i].Click += new System.EventHandler(this.btnBrowseOutput_Click);
				pnlOutputs.Controls.AddRange(new Control[] { _txtOutputNames[i], _txtOutputVals[i], _txtRefCells[i], _btnBrowseCells[i] });
			}

			_zalneRio = new SteamCalculatorEngine();
			// GetMethod returns null when the engine has no public method with this name; every
			// output then shows the invalid text.
			_methodInfo = typeof(SteamCalculatorEngine).GetMethod(_function.Name);
			_methodInfoGetRegion = typeof(SteamCalculatorEngine).GetMethod("GetRegion" + _function.Name);
			// SheetChange fires for edits in any open workbook; the handler filters for the
			// referenced input cells.
			if (_xlApp != null) _xlApp.SheetChange += new Excel.AppEvents_SheetChangeEventHandler(_xlApp_SheetChange);
			Initializing = false;
			RefreshUM();
		}


		#region Event handlers
		
		/// <summary>
		/// Recalculates at most once per sheet change, even when both referenced input cells are
		/// hit.
		/// </summary>
		private void _xlApp_SheetChange(object Sh, Excel.Range  Target)
		{
            //If our input references have changed then re-calc
            bool blnCalc = false;
            // Only a change of the very cell that the typed reference names (e.g. C7, $C$7 or
            // Sheet2!C7) triggers a recalculation. A multi-cell change that merely contains the
            // referenced cell has a different address and is ignored.
            if (rbI1Cell.Checked && IsInputCell(Target, txtI1Cell.Text))
            {
                // A failed read keeps the previous preview text but still triggers the
                // recalculation, which then shows the invalid text.
                try { lblI1CellValue.Text = GetExcelRangeValue(txtI1Cell.Text).ToString(); }
                catch {}
                blnCalc = true;
            }
            if (rbI2Cell.Checked && IsInputCell(Target, txtI2Cell.Text))
            {
                try { lblI2CellValue.Text = GetExcelRangeValue(txtI2Cell.Text).ToString(); }
                catch { }
                blnCalc = true;  
            }
            if (blnCalc) Calculate();
		}


		/// <summary>
		/// The Value and Cell buttons share pnlInput1, so selecting either one raises this handler.
		/// Only the active source's editors are enabled, the cell preview shows only in cell mode,
		/// and results are recomputed from the chosen source.
		/// </summary>
		private void rbI1Value_CheckedChanged(object sender, System.EventArgs e)
		{
			txtI1Value.Enabled = rbI1Value.Checked;
			txtI1Cell.Enabled = !rbI1Value.Checked;
			btnI1Browse.Enabled = !rbI1Value.Checked;
			if (rbI1Value.Checked) 
			{
				txtI1Value.Focus();
				lblI1CellValue.Visible = false;
			}
			else 
			{
				txtI1Cell.Focus();
			    lblI1CellValue.Visible = true;}
			Calculate();
		}


		/// <summary>
		/// Mirrors the first input's handler for pnlInput2.
		/// </summary>
		private void rbI2Value_CheckedChanged(object sender, System.EventArgs e)
		{
			txtI2Value.Enabled = rbI2Value.Checked;
			txtI2Cell.Enabled = !rbI2Value.Checked;
			btnI2Browse.Enabled = !rbI2Value.Checked;
			if (rbI2Value.Checked) 
			{
				txtI2Value.Focus();
				lblI2CellValue.Visible = false;
			}
			else 
			{
				txtI2Cell.Focus();
				lblI2CellValue.Visible = true;
			}
            Calculate();
		}
		

		/// <summary>
		/// Picks the first input cell in the host. Setting txtI1Cell.Text raises TextChanged, which
		/// already calls Calculate, so a changed address computes twice.
		/// </summary>
		private void btnI1Browse_Click (object sender, System.EventArgs e)
		{
			try
			{
				//Hide parent so dialog can be seen
				ParentForm.Hide();

				// Uses the metric unit when the current system is SI and the English unit
				// otherwise.
				string strUM = Globals.CurrentUMSystemID == (int)UnitsMeasurementSystems.SI ? _function.Parameters[0].UMMetric : _function.Parameters[0].UMEnglish;
				Excel.Range r = PickRange("Select the input range for " + _function.Parameters[0].Name + "[" + strUM + "]", "Browse for input range", txtI1Cell.Text);
				if(r != null) 
				{
					// With the default absolute flags and no external reference, this yields a
					// local A1 address without a sheet name, for example $C$7.
					txtI1Cell.Text = r.get_AddressLocal(_missingParam, _missingParam, Excel.XlReferenceStyle.xlA1, _missingParam, _missingParam).ToString(); 
					lblI1CellValue.Text = GetExcelRangeValue(txtI1Cell.Text).ToString();
                    Calculate();
				}
			}
			catch {}
			finally	{ ParentForm.Visible = true; ParentForm.Focus();}
		}


		/// <summary>
		/// Same flow as the first input's browse. The difference is that the parent form is shown
		/// again as owned by the process main window.
		/// </summary>
		private void btnI2Browse_Click(object sender, System.EventArgs e)
		{
            try
            {
                //Hide parent so dialog can be seen
                ParentForm.Hide();

                string strUM = Globals.CurrentUMSystemID == (int)UnitsMeasurementSystems.SI ? _function.Parameters[1].UMMetric : _function.Parameters[1].UMEnglish;
                Excel.Range r = PickRange("Select the input range for " + _function.Parameters[1].Name + "[" + strUM + "]", "Browse for input range", txtI2Cell.Text);
                if (r != null)
                {
                    txtI2Cell.Text = r.get_AddressLocal(_missingParam, _missingParam, Excel.XlReferenceStyle.xlA1, _missingParam, _missingParam).ToString();
                    lblI2CellValue.Text = GetExcelRangeValue(txtI2Cell.Text).ToString();
                    Calculate();
                }
            }
            catch {}
            finally
            {
                //Set forms parent to the main excel window
                System.Windows.Forms.NativeWindow win = new System.Windows.Forms.NativeWindow();
                // MainWindowHandle is zero when the process has no main window, and the form is
                // then shown without an owner. NativeWindow only wraps the handle for Show;
                // ReleaseHandle detaches it without destroying the window.
                IntPtr h = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
                win.AssignHandle(h);
                if (h == IntPtr.Zero) ParentForm.Show(); else ParentForm.Show(win);
                win.ReleaseHandle();
                ParentForm.Focus();	
			}
		}


		/// <summary>
		/// Every keystroke recomputes all outputs and the region.
		/// </summary>
		private void txtI1Value_TextChanged (object sender, System.EventArgs e)
		{
			Calculate();
		}


		private void txtI2Value_TextChanged(object sender, System.EventArgs e)
		{
			Calculate();
		}


		/// <summary>
		/// Recomputes on each keystroke, so a partial reference such as "C" fails to resolve and
		/// shows the invalid text until it is complete.
		/// </summary>
		private void txtI1Cell_TextChanged(object sender, System.EventArgs e)
		{
			Calculate();
		}


		private void txtI2Cell_TextChanged(object sender, System.EventArgs e)
		{
			Calculate();
		}


        private void lblEvalMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Mono's shell does not hand a URL on, so on Unix it goes to xdg-open.
            string url = "http://www.vendor.example/Purchase.aspx";
            // A failure to start the browser is ignored.
            try { if (Environment.OSVersion.Platform == PlatformID.Unix) System.Diagnostics.Process.Start("xdg-open", url); else System.Diagnostics.Process.Start(url); }
            catch { }
        }

		#endregion
		
		
		#region Utility


        /// <summary>
        /// Method to browse for and return a range.
        /// </summary>
        /// <param name="prompt">Prompt text for browse window.</param>
        /// <param name="title">Title for browsw window.</param>
        /// <param name="def">Default cell for browse window.</param>
        /// <returns>Returns the range.</returns>
		private Excel.Range  PickRange (string prompt, string title, string def)
		{
			// Without a host application there is nothing to pick from.
			if (_xlApp == null) return null;
			// Type 8 makes InputBox return a Range. Cancel returns false, which the as-cast turns
			// into null.
			Excel.Range  r = ((Excel._Application) _xlApp).InputBox(prompt, title, def, _missingParam, _missingParam, _missingParam,_missingParam, 8) as Excel.Range ;
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			return r;
		}


        /// <summary>
        /// Method to return the computed value of a range.
        /// </summary>
        /// <param name="range">Range reference (e.g.C7 or Sheet2!A14)</param>
        /// <returns>Returns the double from the range.</returns>
		private double GetExcelRangeValue(string range)
		{
            // Value is unboxed straight to double, so a text, boolean or empty cell throws, and so
            // does a multi-cell range, whose Value is an array. Every caller catches this.
            double val = (double) ((Excel._Application) _xlApp).get_Range(range, _missingParam).Value;
			return val;
		}


        /// <summary>
        /// Whether a changed range is the cell that a reference (e.g.C7 or Sheet2!A14) names.
        /// </summary>
		private bool IsInputCell(Excel.Range target, string range)
		{
			// Both addresses are built with External set to true, so they include workbook and
			// sheet. Equal strings therefore mean the same single cell, and any failure to resolve
			// the reference returns false.
			try { return target.get_AddressLocal(_missingParam, _missingParam, Excel.XlReferenceStyle.xlA1, true, _missingParam).Equals(((Excel._Application) _xlApp).get_Range(range, _missingParam).get_AddressLocal(_missingParam, _missingParam, Excel.XlReferenceStyle.xlA1, true, _missingParam)); }
			catch { return false; }
		}


        /// <summary>
        /// Method to return a range from a string.
        /// </summary>
        /// <param name="range">Range reference (e.g.C7 or Sheet2!A14) traget worksheet for range</param>
        /// <returns>Returns the range.</returns>
		private Excel.Range  GetRange (string range)
		{
			// Blank destination text returns null, so PutFormulas skips that row.
			if (_xlApp == null || range.Trim().Length == 0) return null;
            // The reference is resolved against the active sheet of the active workbook; an
            // unresolvable one becomes null.
            try {return ((Excel._Worksheet) ((Excel._Workbook) ((Excel._Application) _xlApp).ActiveWorkbook).ActiveSheet as Excel.Worksheet).get_Range(range, _missingParam);}
			catch {return null;}
		}


		/// <summary>
		/// Chooses a destination cell for the output row stored in the button's Tag. Only the
		/// address text is set; nothing is written until PutFormulas.
		/// </summary>
		private void btnBrowseOutput_Click(object sender, System.EventArgs e)
		{
			try
			{
				//Hide so dialog can be seen
			    ParentForm.Hide();
                Button b = sender as Button;
                int i = (int)b.Tag;

                string strUM = Globals.CurrentUMSystemID == (int)UnitsMeasurementSystems.SI ? _function.Outputs[i].UMMetric : _function.Outputs[i].UMEnglish;
                Excel.Range r = PickRange("Select the output range for " + _function.Outputs[i].Name + "[" + strUM + "]", "Browse for otput range", _txtRefCells[i].Text);
				if(r != null) _txtRefCells[i].Text = r.get_AddressLocal(_missingParam, _missingParam, Excel.XlReferenceStyle.xlA1, _missingParam, _missingParam).ToString(); 
			}
            catch {}
            finally	{ParentForm.Visible = true;}
		}


        /// <summary>
        /// Reads both inputs, then the region, then each output. Every failure is reported in the
        /// UI rather than thrown.
        /// </summary>
        protected virtual void Calculate()
		{

			//Arguments to pass to the target methods
			object[] argsGetRegion = new object[3];
			// The order must match the engine method's parameters: [0] first input, [1] second
			// input, [2] output code, set per row, and [3] unit system id.
			object[] args = new object[4];

			//Used to format output
			string region="";

			//Get method parameters that are constant within loop
			try
			{
				// Cell values are formatted and reparsed in the current culture. An empty box,
				// unparsable text or unreadable cell marks every output and the region invalid and
				// ends the call.
				args[0] = double.Parse(rbI1Value.Checked ? txtI1Value.Text : GetExcelRangeValue(txtI1Cell.Text).ToString());
				args[1] = double.Parse(rbI2Value.Checked ? txtI2Value.Text : GetExcelRangeValue(txtI2Cell.Text).ToString());
				args[3] = Globals.CurrentUMSystemID;
			}
			catch 
            {
				for (int i = 0; i < _function.Outputs.Count; i++) _txtOutputVals[i].Text = INVALID_OUTPUT_STRING;
				lblRegion.Text = INVALID_REGION_STRING;
				return;
			}

			//Get region
			argsGetRegion[0] = args[0];
			// The region call takes no output code: first input, second input and unit system.
			argsGetRegion[1] = args[1];
			argsGetRegion[2] = args[3];
            // A null region method or a throwing call also falls back to the undetermined text.
            try { region = _methodInfoGetRegion.Invoke(_zalneRio, argsGetRegion).ToString(); if (region.Trim() == "") region = INVALID_REGION_STRING; }
            catch { region = INVALID_REGION_STRING; }
            lblRegion.Text = region;

			//Loop each output to call method and set text
			for (int i = 0; i < _function.Outputs.Count; i++)
			{
				// Each output is computed independently, so a failure marks only its own row.
				try
				{
					//Reset the output arg
					args[2] = _function.Outputs[i].Code;

					//Invoke method
					double dblRes = (double) _methodInfo.Invoke(_zalneRio, args);

					//Set output text
					//Check for invalid (#N/A) results
					if (double.IsNaN(dblRes)) _txtOutputVals[i].Text = INVALID_OUTPUT_STRING;
					else
					{
						//Format the output if outside normalish range for display
						string strOutput = "";
						// Small magnitudes switch to scientific notation: 0.00012345 gives
						// "1.2345E-04", while 123.4567891 takes the other branch and gives
						// "123.456789".
						if (Math.Abs(dblRes) < 0.001) 
						{
							// Double.Epsilon is the smallest positive double, so the else branch
							// is reached only for zero, which prints "0".
							if (Math.Abs(dblRes) >= Double.Epsilon)
								strOutput = String.Format("{0:#.####E00}", dblRes);
							else
								strOutput = dblRes.ToString();
						}
						else strOutput = String.Format("{0:0.######}", dblRes);
						_txtOutputVals[i].Text = strOutput;
					}

					//Reset error provider
					errorProvider1.SetError(lblInput1, ""); 
					// Each successful row clears both input errors, so the last output row decides
					// which errors remain shown.
					errorProvider1.SetError(lblInput2, "");
				}
				catch (Exception ex)
				{
                    // Invoke wraps engine exceptions in TargetInvocationException, so the
                    // out-of-bounds case is found in InnerException. Its two messages are attached
                    // to the two input labels.
                    if (ex.InnerException is ParameterOutOfBoundsException)
                    {
                        ParameterOutOfBoundsException oobEx = ex.InnerException as ParameterOutOfBoundsException;
                        if (oobEx != null)
                        {
                            errorProvider1.SetError(lblInput1, oobEx.FirstParameterErrorMessage);
                            errorProvider1.SetError(lblInput2, oobEx.SecondParameterErrorMessage);
                        }
                    }
                    else
                    {
                        //Reset error provider
                        errorProvider1.SetError(lblInput1, "");
                        errorProvider1.SetError(lblInput2, "");
                    }
					_txtOutputVals[i].Text = INVALID_OUTPUT_STRING;
                }
			}

		}


        /// <summary>
        /// Call to update the unit of measure labels to the current UM system.
        /// </summary>
        public virtual void RefreshUM()
        {
            //Parameter units of measure	
            string strUMInput1=Globals.CurrentUMSystemID == (int)UnitsMeasurementSystems.SI ? _function.Parameters[0].UMMetric : _function.Parameters[0].UMEnglish;
            // An empty unit shows no brackets at all.
            if (strUMInput1!="") lblInput1UM.Text="[" + strUMInput1 + "]";
            else lblInput1UM.Text="";          

            string strUMInput2=Globals.CurrentUMSystemID == (int)UnitsMeasurementSystems.SI ? _function.Parameters[1].UMMetric : _function.Parameters[1].UMEnglish;
            if (strUMInput2!="") lblInput2UM.Text="[" + strUMInput2 + "]";
            else lblInput2UM.Text="";


            //Set formatting for "Valid input" labels
            string strFormatInput1 = "{0:0.##}";
            string strFormatInput2 = "{0:0.##}";
            if (Globals.CurrentUMSystemID == (int)UnitsMeasurementSystems.SI)
            {
                // Nonzero minimums below 0.01 switch to scientific notation. A minimum of 0.00061
                // gives "6.1E-04", while 0 stays "0".
                if (Math.Abs(_function.Parameters[0].MinValidMetric) < 0.01 && _function.Parameters[0].MinValidMetric != 0) strFormatInput1 = "{0:#.##E00}";
                if(Math.Abs(_function.Parameters[1].MinValidMetric)<0.01 && _function.Parameters[1].MinValidMetric != 0) strFormatInput2 = "{0:#.##E00}";
            }
            else
            {
                if (Math.Abs(_function.Parameters[0].MinValidEnglish) < 0.01 && _function.Parameters[0].MinValidEnglish != 0) strFormatInput1 = "{0:#.##E00}";
                if (Math.Abs(_function.Parameters[1].MinValidEnglish) < 0.01 && _function.Parameters[1].MinValidEnglish != 0) strFormatInput2 = "{0:#.##E00}";
            }


            //Valid parameter range labels	
            string strInput1Min = Globals.CurrentUMSystemID == (int)UnitsMeasurementSystems.SI ? String.Format(strFormatInput1, _function.Parameters[0].MinValidMetric) + " " + _function.Parameters[0].UMMetric : String.Format(strFormatInput1, _function.Parameters[0].MinValidEnglish) + " " + _function.Parameters[0].UMEnglish;
		    // Maximum values always use the two-decimal format, whatever their size.
		    string strInput1Max = Globals.CurrentUMSystemID == (int)UnitsMeasurementSystems.SI ? String.Format("{0:0.##}", _function.Parameters[0].MaxValidMetric) + " " + _function.Parameters[0].UMMetric : String.Format("{0:0.##}", _function.Parameters[0].MaxValidEnglish) + " " + _function.Parameters[0].UMEnglish;
		    string strInput2Min = Globals.CurrentUMSystemID == (int)UnitsMeasurementSystems.SI ? String.Format(strFormatInput2, _function.Parameters[1].MinValidMetric) + " " + _function.Parameters[1].UMMetric : String.Format(strFormatInput2, _function.Parameters[1].MinValidEnglish) + " " + _function.Parameters[1].UMEnglish;
		    string strInput2Max = Globals.CurrentUMSystemID == (int)UnitsMeasurementSystems.SI ? String.Format("{0:0.##}", _function.Parameters[1].MaxValidMetric) + " " + _function.Parameters[1].UMMetric : String.Format("{0:0.##}", _function.Parameters[1].MaxValidEnglish) + " " + _function.Parameters[1].UMEnglish;
		    
            lblValidInput1.Text = "Values between " + strInput1Min + " and " + strInput1Max + "."; 
		    lblValidInput2.Text = "Values between " + strInput2Min + " and " + strInput2Max + "."; 
		    
            
            // Output names get the unit suffix of the current system.
            for (int i = 0; i < _function.Outputs.Count; i++) 
			{
                string strUM = Globals.CurrentUMSystemID == (int)UnitsMeasurementSystems.SI ? _function.Outputs[i].UMMetric : _function.Outputs[i].UMEnglish;
                Parameter o = _function.Outputs[i];
                _txtOutputNames[i].Text = o.Name;
                if (strUM != "") _txtOutputNames[i].Text += " [" + strUM + "]"; 
			}
            // Skipped while Initializing is true.
            if(!Initializing) Calculate();
        }


        /// <summary>
        /// Call to put the formula in the destination cells.
        /// </summary>
        public void PutFormulas()
        {
            // Rows whose destination text is blank or does not resolve on the active sheet are
            // skipped.
            for (int i = 0; i < _function.Outputs.Count; i++)
            {
                Excel.Range  r = GetRange(_txtRefCells[i].Text);
                if (r != null)
                {
                    string[] vals = new string[4];
                    // In cell mode the typed reference is used, so the formula refers to that
                    // cell; in value mode the typed text goes in unchanged.
                    vals[0] = rbI1Value.Checked ? txtI1Value.Text : txtI1Cell.Text;
                    vals[1] = rbI2Value.Checked ? txtI2Value.Text : txtI2Cell.Text;
                    vals[2] = _function.Outputs[i].Code.ToString();
                    vals[3] = Globals.CurrentUMSystemID.ToString();
                    try
                    {
                        // Typed 100, cell C7, output code 3 and unit system id 1 give "=" +
                        // function name + "(100,C7,3,1)". A failed write shows a message box, and
                        // the loop continues with the next row.
                        r.Formula = "=" + _function.Name + "(" + vals[0] + "," + vals[1] + "," + vals[2] + "," + vals[3] + ")";
                    }
                    catch (Exception ex) { MessageBox.Show(ex.Message, "Steam Calculator"); }
                }
            }

        }


        /// <summary>
        /// Indicates if the control is in evaluation mode.
        /// </summary>
        public bool IsEval
        {
            // The evaluation state is stored only as the visibility of the message link.
            get { return lblEvalMessage.Visible; }
            set
            {
                // In evaluation mode every group except the message link is disabled.
                lblEvalMessage.Visible = value;
                lblDescr.Enabled = !value;
                gbInput.Enabled = !value;
                gbOutput.Enabled = !value;
                gbRegion.Enabled = !value;
            }
        }



        /// <summary>
        /// Indicates if the control is in intialization mode.
        /// </summary>
        public bool Initializing
        {
            get { return _initializing; }
            set { _initializing = value; }
        }


		#endregion

        /// <summary>
        /// The designer wires this empty handler to the Property header's Click event in
        /// InitializeComponent.
        /// </summary>
        private void labelGradient1_Click(object sender, EventArgs e)
        {

        }
	}
}

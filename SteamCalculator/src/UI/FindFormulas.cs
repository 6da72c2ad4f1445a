/*
 * Dialog that hosts a FindFormulaUC control for finding Steam Calculator formulas through the
 * Excel application. Init passes the application to the control, and Find All asks the control to
 * search. The control's FoundChanged event then updates the count label at the bottom of the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace SteamCalculator.UI
{
    /// <summary>
    /// Summary description for FindFormulas.
    /// </summary>
    public class FindFormulas : Form
    {
        private System.ComponentModel.IContainer components;		// Required designer variable.
        private Button btnFindAll;
        private Button btnClose;
        private FindFormulaUC findFormulaUC1;
        private Label lblFoundCount;

        public FindFormulas()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Forwards the application to the embedded control; the form itself keeps no reference to
        /// it.
        /// </summary>
        public void Init(Excel.Application xlApp)
        {
            findFormulaUC1.Init(xlApp);
        }

        #region EventHandlers

        private void btnFindAll_Click(object sender, System.EventArgs e)
        {
            findFormulaUC1.FindAll();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Also reached by pressing Escape, because btnClose is the form's CancelButton.
            Close();
        }

        #endregion

        private void findFormulaUC1_FoundChanged(object sender, EventArgs e)
        {
            // A count of 3 shows "3 cell(s) found"; a count of zero clears the label so no stale
            // count remains.
            if (findFormulaUC1.CellsFoundCount > 0)
                lblFoundCount.Text = findFormulaUC1.CellsFoundCount.ToString() + " cell(s) found";
            else
                lblFoundCount.Text = "";
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindFormulas));
            this.btnFindAll = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblFoundCount = new System.Windows.Forms.Label();
            this.findFormulaUC1 = new SteamCalculator.UI.FindFormulaUC();
            this.SuspendLayout();
            // 
            // btnFindAll
            // 
            this.btnFindAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFindAll.Location = new System.Drawing.Point(427, 254);
            this.btnFindAll.Name = "btnFindAll";
            this.btnFindAll.Size = new System.Drawing.Size(75, 23);
            this.btnFindAll.TabIndex = 3;
            this.btnFindAll.Text = "Find All";
            this.btnFindAll.UseVisualStyleBackColor = true;
            this.btnFindAll.Click += new System.EventHandler(this.btnFindAll_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(505, 254);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblFoundCount
            // 
            this.lblFoundCount.AutoSize = true;
            this.lblFoundCount.Location = new System.Drawing.Point(11, 253);
            this.lblFoundCount.Name = "lblFoundCount";
            this.lblFoundCount.Size = new System.Drawing.Size(0, 13);
            this.lblFoundCount.TabIndex = 5;
            // 
            // findFormulaUC1
            // 
            this.findFormulaUC1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.findFormulaUC1.Location = new System.Drawing.Point(4, 7);
            this.findFormulaUC1.Name = "findFormulaUC1";
            this.findFormulaUC1.Size = new System.Drawing.Size(579, 244);
            this.findFormulaUC1.TabIndex = 4;
            this.findFormulaUC1.FoundChanged += new System.EventHandler(this.findFormulaUC1_FoundChanged);
            // 
            // FindFormulas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(589, 279);
            this.Controls.Add(this.lblFoundCount);
            this.Controls.Add(this.findFormulaUC1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnFindAll);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FindFormulas";
            this.Text = "Find Steam Calculator formulas";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

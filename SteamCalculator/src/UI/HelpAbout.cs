using System;
using System.Reflection;
using System.Windows.Forms;

namespace SteamCalculator.UI
{
    /// <summary>
    /// The About box: product name and version of the add-in, and the edition.
    /// </summary>
    public class HelpAbout : Form
    {
        private Label lblProduct;
        private Label lblVersion;
        private Label lblEdition;
        private Button btnOK;

        public HelpAbout()
        {
            InitializeComponent();
            Assembly a = Assembly.GetExecutingAssembly();
            // The assembly must carry an AssemblyProductAttribute. Without one the cast yields
            // null and reading Product throws.
            lblProduct.Text = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(a, typeof(AssemblyProductAttribute))).Product;
            lblVersion.Text = "Version " + a.GetName().Version.ToString();
            // IsEvalVersion is always true, so the full-version text never shows.
            lblEdition.Text = Globals.IsEvalVersion ? "Evaluation version" : "Full version";
        }

        private void InitializeComponent()
        {
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblEdition = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblProduct.Location = new System.Drawing.Point(12, 12);
            this.lblProduct.Size = new System.Drawing.Size(280, 20);
            this.lblProduct.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lblProduct.Name = "lblProduct";
            this.lblVersion.Location = new System.Drawing.Point(12, 36);
            this.lblVersion.Size = new System.Drawing.Size(280, 20);
            this.lblVersion.Name = "lblVersion";
            this.lblEdition.Location = new System.Drawing.Point(12, 60);
            this.lblEdition.Size = new System.Drawing.Size(280, 20);
            this.lblEdition.Name = "lblEdition";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(217, 90);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "OK";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(304, 125);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblProduct, this.lblVersion, this.lblEdition, this.btnOK });
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Name = "HelpAbout";
            this.Text = "About Steam Calculator";
            this.ResumeLayout(false);
        }
    }
}

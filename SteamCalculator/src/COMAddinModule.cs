/*
 * Registers an Excel add-in that builds two parallel menus, a classic command bar popup and a
 * ribbon tab group, whose buttons lead to five operations: open the functions dialog, find
 * formulas, help, about, and buy online. The command bar and ribbon handlers both call the same
 * private Open methods, so any change in behaviour belongs in those methods. At initialization,
 * the evaluation flag sets whether the buy buttons show and how the ribbon group caption reads.
 * The functions and find-formulas dialogs open modeless, owned by the host's main window through
 * the shared field nw, which is replaced each time either dialog opens.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AddinExpress.MSO;
using Excel = Microsoft.Office.Interop.Excel;
using SteamCalculator.UI;
using System.Diagnostics;
    
namespace SteamCalculator
{
  /// <summary>
  ///   Add-in Express COM Add-in Module
  /// </summary>
  [ProgId("SteamCalculator.COMAddinModule")]
  [Guid("559D0681-A146-4139-BC1B-555893FE2231")]
  public class COMAddinModule : ADXAddinModule
  {
    private ADXCommandBar cmdBar;
    /// <summary>
    /// Wraps the host process's main window handle so a modeless dialog can take it as owner; only
    /// one wrapper is kept at a time.
    /// </summary>
    private NativeWindow nw;
    private AddinExpress.MSO.ADXCommandBarPopup adxCommandBarPopup1;
    private AddinExpress.MSO.ADXCommandBarPopup popSteamCalculator;
    private AddinExpress.MSO.ADXCommandBarButton btnFunctions;
    private AddinExpress.MSO.ADXCommandBarButton btnHelp;
    private AddinExpress.MSO.ADXCommandBarButton btnAbout;
    private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup1;
    private AddinExpress.MSO.ADXRibbonButton adxRibBtnSteamCalculator;
    private AddinExpress.MSO.ADXRibbonSeparator adxRibbonSeparator2;
    private AddinExpress.MSO.ADXRibbonButton adxRibBtnHelp;
    private AddinExpress.MSO.ADXRibbonButton adxRibBtnAbout;
    private AddinExpress.MSO.ADXRibbonButton adxRibBtnBuy;
    private System.Windows.Forms.ImageList imlIcons;
    private System.Windows.Forms.ImageList imlSmallIcons;
    private AddinExpress.MSO.ADXCommandBarButton btnFindFormula;
    private AddinExpress.MSO.ADXRibbonButton adxRibBtnFindFormulas;
    private AddinExpress.MSO.ADXCommandBarButton btnBuy;
    private AddinExpress.MSO.ADXRibbonTab rtbDalraNex;
    private System.ComponentModel.IContainer components;

    public COMAddinModule()
    {
      // Called before InitializeComponent because EnableVisualStyles only affects controls created
      // after it.
      Application.EnableVisualStyles();
      InitializeComponent();
    }

    // required method for Designer support - do not modify
    // the contents of this method with the code editor
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(COMAddinModule));
      this.cmdBar = new AddinExpress.MSO.ADXCommandBar(this.components);
      this.adxCommandBarPopup1 = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
      this.popSteamCalculator = new AddinExpress.MSO.ADXCommandBarPopup(this.components);
      this.btnFunctions = new AddinExpress.MSO.ADXCommandBarButton(this.components);
      this.imlSmallIcons = new System.Windows.Forms.ImageList(this.components);
      this.btnFindFormula = new AddinExpress.MSO.ADXCommandBarButton(this.components);
      this.btnHelp = new AddinExpress.MSO.ADXCommandBarButton(this.components);
      this.btnAbout = new AddinExpress.MSO.ADXCommandBarButton(this.components);
      this.btnBuy = new AddinExpress.MSO.ADXCommandBarButton(this.components);
      this.rtbDalraNex = new AddinExpress.MSO.ADXRibbonTab(this.components);
      this.adxRibbonGroup1 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
      this.adxRibBtnSteamCalculator = new AddinExpress.MSO.ADXRibbonButton(this.components);
      this.imlIcons = new System.Windows.Forms.ImageList(this.components);
      this.adxRibbonSeparator2 = new AddinExpress.MSO.ADXRibbonSeparator(this.components);
      this.adxRibBtnFindFormulas = new AddinExpress.MSO.ADXRibbonButton(this.components);
      this.adxRibBtnHelp = new AddinExpress.MSO.ADXRibbonButton(this.components);
      this.adxRibBtnAbout = new AddinExpress.MSO.ADXRibbonButton(this.components);
      this.adxRibBtnBuy = new AddinExpress.MSO.ADXRibbonButton(this.components);
      // 
      // cmdBar
      // 
      this.cmdBar.CommandBarName = "Tools1";
      this.cmdBar.CommandBarTag = "1902f282-0b9b-4180-aee6-a556f721ba26";
      this.cmdBar.Controls.Add(this.adxCommandBarPopup1);
      this.cmdBar.Position = AddinExpress.MSO.ADXMsoBarPosition.msoBarPopup;
      this.cmdBar.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.cmdBar.UpdateCounter = 12;
      // 
      // adxCommandBarPopup1
      // 
      this.adxCommandBarPopup1.BeginGroup = true;
      this.adxCommandBarPopup1.Caption = "Tools2";
      this.adxCommandBarPopup1.Controls.Add(this.popSteamCalculator);
      this.adxCommandBarPopup1.ControlTag = "38c916c2-a157-4a94-992f-8cddcac07d95";
      this.adxCommandBarPopup1.Id = 30007;
      this.adxCommandBarPopup1.UpdateCounter = 4;
      // 
      // popSteamCalculator
      // 
      this.popSteamCalculator.BeginGroup = true;
      this.popSteamCalculator.Caption = "&Steam Calculator";
      this.popSteamCalculator.Controls.Add(this.btnFunctions);
      this.popSteamCalculator.Controls.Add(this.btnFindFormula);
      this.popSteamCalculator.Controls.Add(this.btnHelp);
      this.popSteamCalculator.Controls.Add(this.btnAbout);
      this.popSteamCalculator.Controls.Add(this.btnBuy);
      this.popSteamCalculator.ControlTag = "d285a376-2b34-4e15-9d18-1e37a95aeef5";
      this.popSteamCalculator.DescriptionText = "&Steam Calculator";
      this.popSteamCalculator.UpdateCounter = 4;
      // 
      // btnFunctions
      // 
      this.btnFunctions.Caption = "Steam Calculator &Functions";
      this.btnFunctions.ControlTag = "a750c072-711a-404e-bfd0-bbfe959d83f6";
      this.btnFunctions.Image = 0;
      this.btnFunctions.ImageList = this.imlSmallIcons;
      this.btnFunctions.ImageTransparentColor = System.Drawing.Color.Fuchsia;
      this.btnFunctions.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
      this.btnFunctions.UpdateCounter = 24;
      this.btnFunctions.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.btnFunctions_Click);
      // 
      // imlSmallIcons
      // 
      this.imlSmallIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlSmallIcons.ImageStream")));
      this.imlSmallIcons.TransparentColor = System.Drawing.Color.Transparent;
      this.imlSmallIcons.Images.SetKeyName(0, "steam-calc16x16.ico");
      this.imlSmallIcons.Images.SetKeyName(1, "help.ico");
      this.imlSmallIcons.Images.SetKeyName(2, "shopping-basket-fuchsia-16x16.ico");
      this.imlSmallIcons.Images.SetKeyName(3, "search16x16.ico");
      // 
      // btnFindFormula
      // 
      this.btnFindFormula.Caption = "Find F&ormulas";
      this.btnFindFormula.ControlTag = "f97e26b4-bbc7-41e3-aa39-9d4095bcae47";
      this.btnFindFormula.DescriptionText = "Find Steam Calculator Formulas";
      this.btnFindFormula.Image = 3;
      this.btnFindFormula.ImageList = this.imlSmallIcons;
      this.btnFindFormula.ImageTransparentColor = System.Drawing.Color.Fuchsia;
      this.btnFindFormula.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
      this.btnFindFormula.UpdateCounter = 11;
      this.btnFindFormula.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.btnFindFormula_Click);
      // 
      // btnHelp
      // 
      this.btnHelp.BeginGroup = true;
      this.btnHelp.Caption = "&Help";
      this.btnHelp.ControlTag = "d08fc8a8-8589-454f-8b47-8de34726c8d4";
      this.btnHelp.Image = 1;
      this.btnHelp.ImageList = this.imlSmallIcons;
      this.btnHelp.ImageTransparentColor = System.Drawing.Color.Fuchsia;
      this.btnHelp.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaptionBelow;
      this.btnHelp.UpdateCounter = 21;
      this.btnHelp.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.btnHelp_Click);
      // 
      // btnAbout
      // 
      this.btnAbout.Caption = "&About Steam Calculator ...";
      this.btnAbout.ControlTag = "bc34136f-eb12-4f8f-928b-3512da4330e3";
      this.btnAbout.ImageTransparentColor = System.Drawing.Color.Fuchsia;
      this.btnAbout.UpdateCounter = 12;
      this.btnAbout.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.btnAbout_Click);
      // 
      // btnBuy
      // 
      this.btnBuy.Caption = "&Buy Online";
      this.btnBuy.ControlTag = "862f0716-475f-4d91-87fc-923bdab5d617";
      this.btnBuy.Image = 2;
      this.btnBuy.ImageList = this.imlSmallIcons;
      this.btnBuy.ImageTransparentColor = System.Drawing.Color.Fuchsia;
      this.btnBuy.Style = AddinExpress.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
      this.btnBuy.TooltipText = "Buy online the full version from www.DalraNex.example";
      this.btnBuy.UpdateCounter = 9;
      this.btnBuy.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.btnBuy_Click);
      // 
      // rtbDalraNex
      // 
      this.rtbDalraNex.Caption = "DalraNex";
      this.rtbDalraNex.Controls.Add(this.adxRibbonGroup1);
      this.rtbDalraNex.Id = "adxRibbonTab_5132c1c9b2174a8895429a6833a0b3eb";
      this.rtbDalraNex.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbon_Excel2007;
      this.rtbDalraNex.Shared = true;
      // 
      // adxRibbonGroup1
      // 
      this.adxRibbonGroup1.Caption = "Steam Calculator add-in";
      this.adxRibbonGroup1.Controls.Add(this.adxRibBtnSteamCalculator);
      this.adxRibbonGroup1.Controls.Add(this.adxRibbonSeparator2);
      this.adxRibbonGroup1.Controls.Add(this.adxRibBtnFindFormulas);
      this.adxRibbonGroup1.Controls.Add(this.adxRibBtnHelp);
      this.adxRibbonGroup1.Controls.Add(this.adxRibBtnAbout);
      this.adxRibbonGroup1.Controls.Add(this.adxRibBtnBuy);
      this.adxRibbonGroup1.Id = "adxRibbonGroup_0bbaaaa0d1ee48c7afce2d489adca4af";
      this.adxRibbonGroup1.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.adxRibbonGroup1.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbon_Excel2007;
      this.adxRibbonGroup1.ScreenTip = "Steam Calculator";
      this.adxRibbonGroup1.SuperTip = "Steam Calculator";
      // 
      // adxRibBtnSteamCalculator
      // 
      this.adxRibBtnSteamCalculator.Caption = "Steam Calculator &Functions";
      this.adxRibBtnSteamCalculator.Description = "Opens Steam Calculator dialog";
      this.adxRibBtnSteamCalculator.Id = "adxRibbonButton_053326c78eae4e518067ce97f4cc3b03";
      this.adxRibBtnSteamCalculator.Image = 0;
      this.adxRibBtnSteamCalculator.ImageList = this.imlIcons;
      this.adxRibBtnSteamCalculator.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.adxRibBtnSteamCalculator.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbon_Excel2007;
      this.adxRibBtnSteamCalculator.Size = AddinExpress.MSO.ADXRibbonXControlSize.RibbonControlSizeLarge;
      this.adxRibBtnSteamCalculator.SuperTip = "Opens Steam Calculator dialog";
      this.adxRibBtnSteamCalculator.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibBtnSteamCalculator_OnClick);
      // 
      // imlIcons
      // 
      this.imlIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlIcons.ImageStream")));
      this.imlIcons.TransparentColor = System.Drawing.Color.Transparent;
      this.imlIcons.Images.SetKeyName(0, "sc.ico");
      this.imlIcons.Images.SetKeyName(1, "help.ico");
      this.imlIcons.Images.SetKeyName(2, "shopping-basket-transparent.ico");
      this.imlIcons.Images.SetKeyName(3, "find-formula.ico");
      // 
      // adxRibbonSeparator2
      // 
      this.adxRibbonSeparator2.Id = "adxRibbonSeparator_efead97a60954a528ef211349303e9ef";
      this.adxRibbonSeparator2.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbon_Excel2007;
      // 
      // adxRibBtnFindFormulas
      // 
      this.adxRibBtnFindFormulas.Caption = "F&ind Formulas ...";
      this.adxRibBtnFindFormulas.Description = "Find Steam Calculator Formulas";
      this.adxRibBtnFindFormulas.Id = "adxRibbonButton_16e76eec533c43e0bc384cfaeed204d8";
      this.adxRibBtnFindFormulas.Image = 3;
      this.adxRibBtnFindFormulas.ImageList = this.imlIcons;
      this.adxRibBtnFindFormulas.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.adxRibBtnFindFormulas.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbon_Excel2007;
      this.adxRibBtnFindFormulas.SuperTip = "Find Steam Calculator Formulas in the active workbook";
      this.adxRibBtnFindFormulas.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibBtnFindFormulas_OnClick);
      // 
      // adxRibBtnHelp
      // 
      this.adxRibBtnHelp.Caption = "&Help";
      this.adxRibBtnHelp.Id = "adxRibbonButton_736775f5b1454f89a53f9bd0c0904561";
      this.adxRibBtnHelp.Image = 1;
      this.adxRibBtnHelp.ImageList = this.imlIcons;
      this.adxRibBtnHelp.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.adxRibBtnHelp.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbon_Excel2007;
      this.adxRibBtnHelp.SuperTip = "Opens Steam Calculator help file";
      this.adxRibBtnHelp.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibBtnHelp_OnClick);
      // 
      // adxRibBtnAbout
      // 
      this.adxRibBtnAbout.Caption = "&About Steam Calculator ...";
      this.adxRibBtnAbout.Id = "adxRibbonButton_ab496b6a7cfd4147a79ecf7eb474e4ef";
      this.adxRibBtnAbout.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.adxRibBtnAbout.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbon_Excel2007;
      this.adxRibBtnAbout.SuperTip = "About Steam Calculator add-in";
      this.adxRibBtnAbout.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibBtnAbout_OnClick);
      // 
      // adxRibBtnBuy
      // 
      this.adxRibBtnBuy.Caption = "&Buy Online";
      this.adxRibBtnBuy.Description = "Buy online the full version";
      this.adxRibBtnBuy.Id = "adxRibbonButton_2b83fa1018564864b170e0332a33dc8b";
      this.adxRibBtnBuy.Image = 2;
      this.adxRibBtnBuy.ImageList = this.imlIcons;
      this.adxRibBtnBuy.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.adxRibBtnBuy.Ribbons = AddinExpress.MSO.ADXRibbons.adxRibbon_Excel2007;
      this.adxRibBtnBuy.SuperTip = "Buy online the full version from www.DalraNex.example";
      this.adxRibBtnBuy.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibBtnBuy_OnClick);
      // 
      // COMAddinModule
      // 
      this.AddinName = "SteamCalculator";
      this.Description = "Steam properties calculator Excel add-in";
      this.Namespace = "DalraNex";
      this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel;
      this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.COMAddinModule_AddinInitialize);

    }

    /// <summary>
    /// Creates the container on demand, so a caller gets a non-null container even before
    /// InitializeComponent has run.
    /// </summary>
    public override System.ComponentModel.IContainer GetContainer()
    {
      if(components == null)
        components = new System.ComponentModel.Container();
      return components;
    }
		
    #region Add-in Express automatic code
    // Required by Add-in Express - do not modify
    // the methods within this region
 
    [ComRegisterFunction]
    public static void AddinRegister(System.Type t)
    {
      // Runs when the assembly is registered for COM, through the ComRegisterFunction attribute.
      ADXAddinModule.ADXRegister(t);
    }
    [ComUnregisterFunction]
    public static void AddinUnregister(System.Type t)
    {
      // Runs when the assembly is unregistered for COM, mirroring AddinRegister.
      ADXAddinModule.ADXUnregister(t);
    }
    public override void UninstallControls()
    {
      base.UninstallControls();
    }
    #endregion

    private void COMAddinModule_AddinInitialize(object sender, EventArgs e)
    {
      // The suffix is appended with no space, so the caption "Steam Calculator add-in" becomes
      // "Steam Calculator add-in(Evaluation)".
      if (Globals.IsEvalVersion)
      {
        // Add (Evaluation) to Ribbon group caption
        adxRibbonGroup1.Caption += "(Evaluation)";

        // Enable buy online buttons
        adxRibBtnBuy.Visible = true;
        btnBuy.Visible = true;
      }
      else
      {
        // Disable buy online buttons
        adxRibBtnBuy.Visible = false;
        btnBuy.Visible = false;
      }
    }

    #region Commandbar Events       
    /// <summary>
    /// Command bar handlers receive only the sender and delegate to the same operations as the
    /// ribbon buttons.
    /// </summary>
    private void btnFunctions_Click(object sender)
    {
      OpenFunctions();
    }


    private void btnAbout_Click(object sender)
    {
      OpenAbout();
    }


    private void btnHelp_Click(object sender)
    {
      OpenHelp();
    }


    private void btnBuy_Click(object sender)
    {
      OpenPurchaseOnDalraNex();
    }

    private void btnFindFormula_Click(object sender)
    {
      OpenFindFormulas();
    }
    #endregion
          
    #region Ribbon Events
    // Ribbons: adxRibbon_Excel2007    
    private void adxRibBtnSteamCalculator_OnClick(object sender, IRibbonControl control, bool pressed)
    {
      // Ribbon handlers ignore the control and pressed arguments.
      OpenFunctions();
    }


    private void adxRibBtnHelp_OnClick(object sender, IRibbonControl control, bool pressed)
    {
      OpenHelp();
    }


    private void adxRibBtnAbout_OnClick(object sender, IRibbonControl control, bool pressed)
    {
      OpenAbout();
    }


    private void adxRibBtnBuy_OnClick(object sender, IRibbonControl control, bool pressed)
    {
      OpenPurchaseOnDalraNex();
    }


    private void adxRibBtnFindFormulas_OnClick(object sender, IRibbonControl control, bool pressed)
    {
      OpenFindFormulas();
    }
    #endregion

    #region Operations
    private void OpenFunctions()
    {
      try
      {
        // Creates a Steam Calculator Functions Dialog instance
        FunctionsDialog frm = new FunctionsDialog();

        // Initializes this form
        frm.Init(HostApplication);

        // ReleaseHandle detaches the previous wrapper from the host window without destroying that
        // window, before a fresh wrapper takes the handle.
        if (nw != null) nw.ReleaseHandle();
        nw = new NativeWindow();
        // MainWindowHandle is IntPtr.Zero when the process has no main window, and that case picks
        // the unowned Show below.
        IntPtr h = Process.GetCurrentProcess().MainWindowHandle;
        nw.AssignHandle(h);

        //Shows the Steam Calculator Functions via Function Wizard dialog (unowned when the host has no main window handle)
        if (h == IntPtr.Zero) frm.Show(); else frm.Show(nw);
      }
      catch (Exception ex)
      {
        // Errors are reported in a message box rather than propagated into the host.
        MessageBox.Show(ex.Message, "Steam Calculator");
      }
    }


    private void OpenAbout()
    {
      try
      {
        // Creates Help/About... dialog instance
        HelpAbout frm = new HelpAbout();
        // Shown modally, unlike the other dialogs; any failure here is ignored with no message.
        frm.ShowDialog();
      }
      catch
      {
      }
    }

    private void OpenHelp()
    {
      try
      {
        // Passes the help file path as an argument to the Windows HTML Help viewer.
        Process.Start("hh.exe", Globals.HelpFilePath);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "Steam Calculator");
      }
    }

    private void OpenPurchaseOnDalraNex()
    {
      try
      {
        // The URL goes to the shell, which opens it in the default browser (Mono's shell does not
        // hand a URL on, so on Unix it goes to xdg-open).
        string url = "http://www.DalraNex.example/Purchase.aspx";
        // Any launch failure is swallowed by the empty catch below.
        if (Environment.OSVersion.Platform == PlatformID.Unix) Process.Start("xdg-open", url); else Process.Start(url);
      }
      catch
      {

      }
    }

    private void OpenFindFormulas()
    {
      // Unlike OpenFunctions, the host is passed through an "as" cast, so the dialog receives null
      // if the host object is not an Excel.Application.
      try
      {
        // Creates a Find Formulas Dialog instance
        FindFormulas frm = new FindFormulas();

        // Initializes this form
        frm.Init(HostApplication as Excel.Application);

        // Uses the same owner-window steps as OpenFunctions and replaces the wrapper shared with
        // it.
        if (nw != null) nw.ReleaseHandle();
        nw = new NativeWindow();
        IntPtr h = Process.GetCurrentProcess().MainWindowHandle;
        nw.AssignHandle(h);

        //Shows the Steam Calculator Find Formulas dialog (unowned when the host has no main window handle)
        if (h == IntPtr.Zero) frm.Show(); else frm.Show(nw);
      }
      catch (Exception ex)
      {
        // Errors are shown in a message box titled with the add-in name, as in OpenFunctions.
        MessageBox.Show(ex.Message, "Steam Calculator");
      }
    }
    #endregion
  }
}

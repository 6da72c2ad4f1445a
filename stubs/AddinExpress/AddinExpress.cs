// STAND-IN for Add-in Express (AddinExpress.MSO), the commercial library the add-in is built on;
// no registry serves it. It holds only the members COMAddinModule and TrialXLLModule use: the
// modules, the command bar and ribbon controls their designer code creates, and the worksheet
// function descriptors. A host connects a module with ConnectToHost (AddinInitialize is raised) or
// LoadXLL (the worksheet functions are handed to it), and clicks a control with PerformClick.
// Registration writes Excel's entries into the current user's registry (Mono keeps it in files).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace AddinExpress.MSO
{
    public enum ADXOfficeHostApp { ohaExcel }
    public enum ADXMsoBarPosition { msoBarPopup }
    public enum ADXMsoButtonStyle { adxMsoButtonIconAndCaption, adxMsoButtonIconAndCaptionBelow }
    public enum ADXRibbons { adxRibbon_Excel2007 }
    public enum ADXRibbonXControlSize { RibbonControlSizeLarge }

    /// <summary>
    /// Error values a worksheet function hands back to its cell; xlErrValue shows as #VALUE!.
    /// </summary>
    public enum ADXExcelError { xlErrValue = 15 }

    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXClick_EventHandler(object sender);
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);

    public interface IRibbonControl
    {
        string Id { get; }
    }

    /// <summary>
    /// A command bar or ribbon item: its caption, its visibility and the items it holds.
    /// </summary>
    public class ADXControl : Component
    {
        public ADXControl(IContainer container) { if (container != null) container.Add(this); }

        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public Collection<ADXControl> Controls { get; } = new Collection<ADXControl>();
        public ADXOfficeHostApp SupportedApps { get; set; }
        public int UpdateCounter { get; set; }
    }

    public class ADXCommandBar : ADXControl
    {
        public ADXCommandBar(IContainer container) : base(container) { }
        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public ADXMsoBarPosition Position { get; set; }
    }

    public class ADXCommandBarControl : ADXControl
    {
        public ADXCommandBarControl(IContainer container) : base(container) { }
        public bool BeginGroup { get; set; }
        public string ControlTag { get; set; }
        public string DescriptionText { get; set; }
        public string TooltipText { get; set; }
        public int Id { get; set; }
    }

    public class ADXCommandBarPopup : ADXCommandBarControl
    {
        public ADXCommandBarPopup(IContainer container) : base(container) { }
    }

    public class ADXCommandBarButton : ADXCommandBarControl
    {
        public ADXCommandBarButton(IContainer container) : base(container) { }
        public int Image { get; set; } = -1;
        public ImageList ImageList { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXMsoButtonStyle Style { get; set; }

        public event ADXClick_EventHandler Click;

        /// <summary>
        /// The host clicked the button.
        /// </summary>
        public void PerformClick() { if (Click != null) Click(this); }
    }

    public class ADXRibbonControl : ADXControl, IRibbonControl
    {
        public ADXRibbonControl(IContainer container) : base(container) { }
        public string Id { get; set; }
        public ADXRibbons Ribbons { get; set; }
    }

    public class ADXRibbonTab : ADXRibbonControl
    {
        public ADXRibbonTab(IContainer container) : base(container) { }
        public bool Shared { get; set; }
    }

    public class ADXRibbonGroup : ADXRibbonControl
    {
        public ADXRibbonGroup(IContainer container) : base(container) { }
        public Color ImageTransparentColor { get; set; }
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
    }

    public class ADXRibbonSeparator : ADXRibbonControl
    {
        public ADXRibbonSeparator(IContainer container) : base(container) { }
    }

    public class ADXRibbonButton : ADXRibbonControl
    {
        public ADXRibbonButton(IContainer container) : base(container) { }
        public string Description { get; set; }
        public int Image { get; set; } = -1;
        public ImageList ImageList { get; set; }
        public Color ImageTransparentColor { get; set; }
        public ADXRibbonXControlSize Size { get; set; }
        public string SuperTip { get; set; }

        public event ADXRibbonOnAction_EventHandler OnClick;

        /// <summary>
        /// The host clicked the button.
        /// </summary>
        public void PerformClick() { if (OnClick != null) OnClick(this, this, false); }
    }

    /// <summary>
    /// A COM add-in module: Excel connects it and it raises AddinInitialize.
    /// </summary>
    public class ADXAddinModule : Component
    {
        public string AddinName { get; set; }
        public string Description { get; set; }
        public string Namespace { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }
        public object HostApplication { get; private set; }

        public event ADXEvents_EventHandler AddinInitialize;

        public virtual IContainer GetContainer() { return null; }

        public virtual void UninstallControls() { }

        /// <summary>
        /// The host connects the add-in: it becomes the module's HostApplication.
        /// </summary>
        public void ConnectToHost(object hostApplication)
        {
            HostApplication = hostApplication;
            if (AddinInitialize != null) AddinInitialize(this, EventArgs.Empty);
        }

        private const string AddinsKey = @"Software\Microsoft\Office\Excel\Addins\";

        /// <summary>
        /// Writes what Excel reads to load the COM add-in: its key under Excel's Addins, named by
        /// the module's ProgId, with the module's own name and description.
        /// </summary>
        public static void ADXRegister(Type t)
        {
            ADXAddinModule module = (ADXAddinModule)Activator.CreateInstance(t);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AddinsKey + ProgId(t)))
            {
                key.SetValue("FriendlyName", module.AddinName);
                key.SetValue("Description", module.Description);
                key.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
            }
        }

        public static void ADXUnregister(Type t)
        {
            Registry.CurrentUser.DeleteSubKeyTree(AddinsKey + ProgId(t), false);
        }

        private static string ProgId(Type t)
        {
            ProgIdAttribute progId = (ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute));
            return progId != null ? progId.Value : t.FullName;
        }
    }

    /// <summary>
    /// A module of Excel worksheet functions: the public static methods of its nested XLLContainer
    /// class that its function descriptors name.
    /// </summary>
    public class ADXXLLModule : Component
    {
        public string AddinName { get; set; }
        public bool DisplayAlerts { get; set; }
        public object HostApplication { get; private set; }

        public static ADXXLLModule CurrentInstance { get; private set; }

        public virtual IContainer GetContainer() { return null; }

        /// <summary>
        /// The host loads the module: it becomes the current instance and each described function is
        /// handed to register by name.
        /// </summary>
        public void LoadXLL(object hostApplication, Action<string, MethodInfo> register)
        {
            HostApplication = hostApplication;
            CurrentInstance = this;
            Type container = GetType().GetNestedType("XLLContainer", BindingFlags.Public | BindingFlags.NonPublic);
            foreach (IComponent component in GetContainer().Components)
            {
                ADXExcelFunctionCategory category = component as ADXExcelFunctionCategory;
                if (category == null) continue;
                foreach (ADXExcelFunctionDescriptor function in category.FunctionDescriptors)
                {
                    MethodInfo method = container.GetMethod(function.FunctionName, BindingFlags.Public | BindingFlags.Static);
                    if (method != null) register(function.FunctionName, method);
                }
            }
        }

        private const string OptionsKey = @"Software\Microsoft\Office\12.0\Excel\Options";

        /// <summary>
        /// Adds Excel's add-in loader for the module's assembly as the first free OPEN, OPEN1, ...
        /// value of Excel's options.
        /// </summary>
        public static void RegisterXLLInternal(Type t)
        {
            using (RegistryKey options = Registry.CurrentUser.CreateSubKey(OptionsKey))
            {
                string name = "OPEN";
                for (int i = 1; options.GetValue(name) != null; i++) name = "OPEN" + i;
                options.SetValue(name, "/R \"" + Path.Combine(Path.GetDirectoryName(t.Assembly.Location), Loader(t)) + "\"");
            }
        }

        public static void UnregisterXLLInternal(Type t)
        {
            using (RegistryKey options = Registry.CurrentUser.OpenSubKey(OptionsKey, true))
            {
                if (options == null) return;
                foreach (string name in options.GetValueNames())
                    if (name.StartsWith("OPEN") && options.GetValue(name).ToString().Contains(Loader(t)))
                        options.DeleteValue(name);
            }
        }

        private static string Loader(Type t)
        {
            return "adxloader." + t.Assembly.GetName().Name + ".dll";
        }
    }

    public class ADXExcelFunctionCategory : Component
    {
        public ADXExcelFunctionCategory(IContainer container) { container.Add(this); }
        public string CategoryName { get; set; }
        public Collection<ADXExcelFunctionDescriptor> FunctionDescriptors { get; } = new Collection<ADXExcelFunctionDescriptor>();
    }

    public class ADXExcelFunctionDescriptor : Component
    {
        public ADXExcelFunctionDescriptor(IContainer container) { container.Add(this); }
        public string FunctionName { get; set; }
        public string Description { get; set; }
        public string HelpTopicId { get; set; }
        public Collection<ADXExcelParameterDescriptor> ParameterDescriptors { get; } = new Collection<ADXExcelParameterDescriptor>();
    }

    public class ADXExcelParameterDescriptor : Component
    {
        public ADXExcelParameterDescriptor(IContainer container) { container.Add(this); }
        public string ParameterName { get; set; }
        public string Description { get; set; }
    }
}

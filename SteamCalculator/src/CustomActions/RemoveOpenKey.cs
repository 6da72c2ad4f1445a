/*
 * Installer component that cleans up the current user's Excel registration in the registry when
 * the product is uninstalled. Uninstall runs the base uninstall first. It then calls RemoveKey
 * once for each Office version from 9.0 to 12.0, and finally calls RemoveCOMAddinKey. Each helper
 * swallows every exception, so a missing key or denied access in one step never stops the later
 * steps or fails the uninstall.
 */
namespace SteamCalculator.CustomActions {
	using System;
	using System.Collections;
	using System.ComponentModel;
    using System.Configuration.Install;
    using Microsoft.Win32;

	/// <summary>
	/// RunInstaller(true) lets installer tooling find this class and run its Uninstall override.
	/// </summary>
	[RunInstaller(true)]
	public class RemoveOpenKey : System.Configuration.Install.Installer {
		// Required designer variable.
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
		}
		#endregion

		public RemoveOpenKey() {
			// This call is required by the Designer.
			InitializeComponent();
		}

        public override void Uninstall(IDictionary savedState) {
            base.Uninstall(savedState);

            // Each call targets one Office version's hive; a version that is absent on the machine
            // opens as null and is skipped.
            RemoveKey("9.0");
            RemoveKey("10.0");
            RemoveKey("11.0");
            RemoveKey("12.0");

            RemoveCOMAddinKey();
        }

        private void RemoveCOMAddinKey()
        {
            try
            {
                RegistryKey comAddinsKey = Registry.CurrentUser.OpenSubKey(
                    "Software\\Microsoft\\Office\\Excel\\AddIns", true);

                if (comAddinsKey != null)
                {
                    // Removes the add-in's subkey together with all its children; if the subkey is
                    // absent the call throws, and the empty catch absorbs it.
                    comAddinsKey.DeleteSubKeyTree("SteamCalculator.COMAddinModule");
                    comAddinsKey.Close();
                }
            }
            catch
            {
            }
        }

        private void RemoveKey(string version) {
            try {
                // For "9.0" this yields SOFTWARE\MICROSOFT\OFFICE\9.0\EXCEL under
                // HKEY_CURRENT_USER.
                string subKey = @"SOFTWARE\MICROSOFT\OFFICE\" + version + @"\EXCEL";
            
                // Opened writable because values under its Options subkey are deleted below.
                RegistryKey excel = Registry.CurrentUser.OpenSubKey(subKey, true);
                
                if (excel != null) {
                    RegistryKey options = excel.OpenSubKey("Options", true);

                    if (options != null) {
                        string[] valueNames = options.GetValueNames();
                        if (valueNames != null) {
                            string value;

                            int index;
                            // valueNames is a snapshot array, so deleting values inside the loop
                            // does not disturb the iteration.
                            for (index = 0; index < valueNames.Length; index++) {
                                value = options.GetValue(valueNames[index]).ToString();
                                // If we find OPEN, check if there is a reference to adxloader
                                if (valueNames[index].IndexOf("OPEN") >= 0 && value.IndexOf("adxloader.SteamCalculator.dll") >= 0) {
                                    // Both IndexOf tests are case-sensitive, so a value named
                                    // "open" or data naming the DLL in other casing is kept.
                                    options.DeleteValue(valueNames[index]);
                                }
                            }                            
                        }
                        options.Close();
                    }
                    excel.Close();
                }
            } catch (Exception) {           
            }
        }
	}
}

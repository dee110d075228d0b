/*
 * Exposes a COM-visible class that inherits all of its behaviour from CDiagDisplayGeneric and adds
 * none of its own. Its static functions run during COM registration and unregistration of the
 * assembly. Registration adds control-related subkeys under the class's CLSID key, and
 * unregistration removes that key.
 */
using System;
using System.Runtime.InteropServices;

using DiagControls;

namespace DiagControlsEH000
{
    [Guid(CDisplayMain.ClassId)]
    [ComVisible(true)]
    public class CDisplayMain : CDiagDisplayGeneric
    {
        public const string ClassId = "634CB712-0CE2-4434-BA35-FCDD022919F6";

        public CDisplayMain()
            : base()
        {
        }

        [ComRegisterFunction()]
        static void ComRegister(Type t)
        {
            String subKey = "CLSID\\" + t.GUID.ToString("B");

            using (var key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(subKey, true))
            {
                // The empty "Control" key marks the class as a control; nothing is written to it,
                // so its handle is closed at once.
                key.CreateSubKey("Control").Close();
                using (var miscStatus = key.CreateSubKey("MiscStatus"))
                    miscStatus.SetValue("", "131457");

                using (var typeLibKey = key.CreateSubKey("TypeLib"))
                {
                    // Points the class at the assembly's type library GUID, in braces form.
                    Guid libGuid = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    typeLibKey.SetValue("", libGuid.ToString("B"));
                }

                using (var versionKey = key.CreateSubKey("Version"))
                {
                    Version v = t.Assembly.GetName().Version;
                    String version = String.Format("{0}.{1}", v.Major, v.Minor);
                    if (version == "0.0")
                        version = "1.0";
                    versionKey.SetValue("", version);
                }
            }
        }

        [ComUnregisterFunction()]
        static void ComUnregister(Type t)
        {
            String subKey = "CLSID\\" + t.GUID.ToString("B");

            // Removes the whole CLSID key, including every subkey that registration wrote.
            Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(subKey);
        }
    }
}

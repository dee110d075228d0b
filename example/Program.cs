// Stands in for the host: RegAsm's registration calls and an ActiveX container.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

using DiagControlsEH000;

public static class Program
{
    /// <summary>
    /// Finds the one static non-public method of CDisplayMain marked with the given attribute and
    /// invokes it with CDisplayMain's type, the way RegAsm calls registration hooks; Single throws
    /// unless exactly one matches.
    /// </summary>
    public static void Call(Type attribute)
    {
        typeof(CDisplayMain).GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
            .Single(m => m.IsDefined(attribute, false)).Invoke(null, new object[] { typeof(CDisplayMain) });
    }

    public static void Main()
    {
        // The "B" format puts braces around the GUID, the form CLSID subkey names use.
        String subKey = "CLSID\\" + typeof(CDisplayMain).GUID.ToString("B");
        Registry.ClassesRoot.CreateSubKey(subKey).Close();
        try
        {
            Call(typeof(ComRegisterFunctionAttribute));
        }
        catch (TargetInvocationException e)
        {
            // The failure is only printed, so the listing and the form still run.
            Console.WriteLine(e.InnerException);
        }
        // Lists the subkeys registration left under the CLSID key.
        using (var key = Registry.ClassesRoot.OpenSubKey(subKey))
            Console.WriteLine(key + ": " + String.Join(", ", key.GetSubKeyNames()));
        var form = new Form();
        form.Controls.Add(new CDisplayMain());
        Application.Run(form);
        // Runs only after the form closes, and not at all if Run throws.
        Call(typeof(ComUnregisterFunctionAttribute));
    }
}

/*
 * Checks that CDisplayMain's registration adds Control and MiscStatus under its CLSID key and
 * unregistration removes the key, and that the control is created inside a shown form.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

using DiagControlsEH000;

public class CDisplayMainTests
{
    [Fact]
    public void RegisterThenUnregister()
    {
        String subKey = "CLSID\\" + typeof(CDisplayMain).GUID.ToString("B");
        Registry.ClassesRoot.CreateSubKey(subKey).Close();
        try
        {
            Program.Call(typeof(ComRegisterFunctionAttribute));
        }
        // Mono leaves GetTypeLibGuidForAssembly unimplemented, so registration stops at TypeLib.
        catch (TargetInvocationException e) when (e.InnerException is NotImplementedException)
        {
        }
        using (var key = Registry.ClassesRoot.OpenSubKey(subKey))
        {
            Assert.NotNull(key.OpenSubKey("Control"));
            // Comparing against a string means the default value must be stored as text; a DWORD
            // would not be equal.
            Assert.Equal("131457", key.OpenSubKey("MiscStatus").GetValue(""));
        }
        Program.Call(typeof(ComUnregisterFunctionAttribute));
        // Unregistration must delete the whole CLSID key, including the one created above.
        Assert.Null(Registry.ClassesRoot.OpenSubKey(subKey));
    }

    [Fact]
    public void FormShowsControl()
    {
        using (var form = new Form())
        {
            var control = new CDisplayMain();
            form.Controls.Add(control);
            form.Show();
            // Show creates the form's handle and its children's, which sets Created.
            Assert.True(control.Created);
        }
    }
}

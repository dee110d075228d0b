/*
 * Supplies an empty UserControl subclass, so derived controls start as plain Windows Forms
 * controls.
 */
using System.Windows.Forms;

namespace DiagControls
{
    public class CDiagDisplayGeneric : UserControl
    {
        public CDiagDisplayGeneric()
        {
        }
    }
}

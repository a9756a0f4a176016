// Stand-in for the devDept import-file dialog add-on (devDept.CustomControls.ImportFileAddOn): the
// add-on panel is left out and the file dialog opens as it is.
using System;
using System.Windows.Forms;

namespace devDept.CustomControls
{
    public class ImportFileAddOn : IDisposable
    {
        public void Dispose() { }
    }

    public static class ImportFileAddOnExtensions
    {
        public static DialogResult ShowDialog(this FileDialog dialog, ImportFileAddOn addOn, IWin32Window owner) => dialog.ShowDialog(owner);
    }
}

// Stand-in for the Ookii.Dialogs.Wpf package (not served by any registry here): the folder
// picker the settings window calls, on the WinForms FolderBrowserDialog.
using System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
{
    public class VistaFolderBrowserDialog
    {
        public string Description { get; set; }
        public bool UseDescriptionForTitle { get; set; }
        public string SelectedPath { get; set; }

        public bool? ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog { Description = Description, SelectedPath = SelectedPath ?? "" })
            {
                var ok = dialog.ShowDialog() == DialogResult.OK;
                if (ok) SelectedPath = dialog.SelectedPath;
                return ok;
            }
        }
    }
}

/*
 * Dialog that collects a scan label and the path of an existing scan file. The browse button fills
 * in the path and proposes the file name as the label. OK checks label, path and file existence in
 * that order, then stores both in Result and closes. Result stays null when the form closes any
 * other way, so callers can test it once the form has closed.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace ivF1.FPA128M
{
    public partial class ivF1LoadScanForm : Form
    {
        public ivF1LoadScanFormResult Result { get; private set; }

        public ivF1LoadScanForm()
        {
            InitializeComponent();
           
            ShowInTaskbar = false;
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {          
            // Each check stops at the first failure, shows one message and leaves the form open so
            // the user can correct the input.
            if (String.IsNullOrEmpty(textBoxLabel.Text))
            {
                CustomControls.MessageForm.ShowMessageForm(this, "Select a label for the scan");
                return;
            }

            if (String.IsNullOrEmpty(textBoxPath.Text))
            {
                CustomControls.MessageForm.ShowMessageForm(this, "Select a path for the scan file");
                return;
            }

            if (File.Exists(textBoxPath.Text) == false)
            {
                CustomControls.MessageForm.ShowMessageForm(this, "The scan file path is not valid");
                return;
            }

            Result = new ivF1LoadScanFormResult(textBoxLabel.Text, textBoxPath.Text);
            Close();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buttonPath_Click(object sender, EventArgs e)
        {            
            OpenFileDialog dialog = new OpenFileDialog { CheckFileExists = true, Filter = "FocalSim Scan Files (*.xml)|*.xml;" };
            dialog.ShowDialog();
            // A newly created dialog's FileName stays empty when the user cancels, so this guard
            // leaves both fields unchanged; choosing C:\scans\run1.xml sets the path to that file
            // and the label to run1.
            if (!String.IsNullOrEmpty(dialog.FileName))
            {
                textBoxPath.Text = dialog.FileName;
                textBoxLabel.Text = System.IO.Path.GetFileNameWithoutExtension(textBoxPath.Text);
            }
        }      
    }

    public class ivF1LoadScanFormResult
    {
        public string Label;
        public string Path;
       
        public ivF1LoadScanFormResult(string label, string path)
        {
            Label = label;
            Path = path;            
        }
    }
}

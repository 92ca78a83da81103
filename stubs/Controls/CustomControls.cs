// Stand-in for the CustomControls library: the modal message form and the progress manager interface.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>Reports the progress of a long task.</summary>
    public interface IProgressManager
    {
        void SetMessage(string message);
        void SetPercentageCompleted(int percentage);
        bool IsCancelRequested { get; }
        void CancelOperation();
    }

    /// <summary>A modal message box; ShowMessageForm returns the button chosen.</summary>
    public class MessageForm : Form
    {
        public enum MessageFormButtons { OK }

        MessageForm(string text, string caption, MessageBoxButtons buttons)
        {
            Text = caption ?? "";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Label label = new Label { Text = text ?? "", AutoSize = true, MaximumSize = new Size(480, 0), Margin = new Padding(12) };
            FlowLayoutPanel row = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            DialogResult[] results;
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: results = new[] { DialogResult.Cancel, DialogResult.OK }; break;
                case MessageBoxButtons.YesNo: results = new[] { DialogResult.No, DialogResult.Yes }; break;
                case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Cancel, DialogResult.No, DialogResult.Yes }; break;
                case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Cancel, DialogResult.Retry }; break;
                case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Ignore, DialogResult.Retry, DialogResult.Abort }; break;
                default: results = new[] { DialogResult.OK }; break;
            }
            foreach (DialogResult r in results)
            {
                Button b = new Button { Text = r.ToString(), DialogResult = r };
                row.Controls.Add(b);
                if (r == DialogResult.OK || r == DialogResult.Yes) AcceptButton = b;
                if (r == DialogResult.Cancel || r == DialogResult.No || results.Length == 1) CancelButton = b;
            }
            TableLayoutPanel table = new TableLayoutPanel { AutoSize = true, ColumnCount = 1, Dock = DockStyle.Fill };
            table.Controls.Add(label);
            table.Controls.Add(row);
            Controls.Add(table);
        }

        static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            using (MessageForm form = new MessageForm(text, caption, buttons))
                return owner != null ? form.ShowDialog(owner) : form.ShowDialog();
        }

        public static DialogResult ShowMessageForm(string text) { return Show(null, text, "", MessageBoxButtons.OK); }
        public static DialogResult ShowMessageForm(IWin32Window owner, string text) { return Show(owner, text, "", MessageBoxButtons.OK); }
        /// <summary>Shows the text formatted with the arguments.</summary>
        public static DialogResult ShowMessageForm(IWin32Window owner, string format, params object[] args) { return Show(owner, string.Format(format, args), "", MessageBoxButtons.OK); }
        public static DialogResult ShowMessageForm(string text, string caption, MessageBoxButtons buttons) { return Show(null, text, caption, buttons); }
        public static DialogResult ShowMessageForm(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) { return Show(owner, text, caption, buttons); }
        public static DialogResult ShowMessageForm(IWin32Window owner, string text, string caption, MessageFormButtons buttons) { return Show(owner, text, caption, MessageBoxButtons.OK); }
    }
}

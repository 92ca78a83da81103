using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ivF1
{
    /// <summary>
    /// Shows the settings of an FSC or of a time slot in a modal dialog: the list of settings and
    /// the properties of the one selected.
    /// </summary>
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    internal class ivSettingsTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override System.Object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, Object value)
        {
            // Exit if value is not compatible
            if ((value == null) || (value.GetType() != typeof(ivElectronicList<ivSetting>)))
                return value;

            ivElectronicList<ivSetting> settings = (ivElectronicList<ivSetting>)value;

            Form theForm = new Form();
            theForm.Text = "Settings Editor";
            theForm.ClientSize = new System.Drawing.Size(671, 294);
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            ListBox list = new ListBox();
            list.Dock = DockStyle.Fill;
            PropertyGrid grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            foreach (ivSetting setting in settings)
                list.Items.Add(TypeDescriptor.GetConverter(setting).ConvertToString(setting));
            list.SelectedIndexChanged += delegate { grid.SelectedObject = (list.SelectedIndex >= 0) ? settings[list.SelectedIndex] : null; };
            split.Panel1.Controls.Add(list);
            split.Panel2.Controls.Add(grid);
            theForm.Controls.Add(split);

            // Uses the IWindowsFormsEditorService to display a modal dialog in the Properties window.
            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc != null) edSvc.ShowDialog(theForm);

            // The same list instance is returned, since the settings are edited in place.
            return value;
        }
    }
}

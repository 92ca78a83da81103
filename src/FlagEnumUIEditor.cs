/*
 * Shows a drop-down check list with one item per nonzero member of a flags enum, then ORs the
 * checked members into the new value. Values that are null or not enums are returned unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ivF1
{
    /// <summary>
    /// Edits a flags enum in the property grid: a drop-down list with one check box per flag.
    /// </summary>
    public class FlagEnumUIEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Also returns the value unchanged when no editor service is available, so the grid
            // keeps the old value.
            if ((value == null) || !value.GetType().IsEnum) return value;

            IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (edSvc == null) return value;

            Type type = value.GetType();
            ulong current = Convert.ToUInt64(value);
            CheckedListBox list = new CheckedListBox();
            list.CheckOnClick = true;
            foreach (object flag in Enum.GetValues(type))
            {
                ulong bits = Convert.ToUInt64(flag);
                // A zero member would always look checked, because (current & 0) == 0, and it adds
                // no bits, so it is left out.
                if (bits == 0) continue;
                // A member counts as checked only when all its bits are set. With members 1, 2 and
                // 4 and a value of 5, items 1 and 4 are checked.
                list.Items.Add(flag, (current & bits) == bits);
            }

            // Blocks until the drop-down closes.
            edSvc.DropDownControl(list);

            // Unchecking every item gives 0. A combined member that stays checked adds its bits
            // even when its single flags are unchecked.
            ulong result = 0;
            foreach (object flag in list.CheckedItems)
                result |= Convert.ToUInt64(flag);
            return Enum.ToObject(type, result);
        }
    }
}

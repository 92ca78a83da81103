/*
 * Static helpers that map enum members to their DescriptionAttribute text and write a byte array
 * to a file, plus a generic text/value pair used as a combo box entry.
 */
using System;
using System.Collections.Generic;
using mutKernel;
using NationalInstruments;
using System.ComponentModel;
using ivF1Commands;
using System.IO;
using System.Reflection;

namespace ivF1
{
    public static class ivF1Utils
    {
        /// <summary>
        /// Returns a list of descriptions of all available members of the desired enumerated, in case they have a custom description
        /// </summary>
        /// <param name="enumType">enumerated to get the descriptions from</param>
        /// <returns>list of descriptions</returns>
        public static List<string> GetEnumDescriptions(Type enumType)
        {
            // There is one entry per enum name, in the order Enum.GetNames gives, which is by
            // underlying value. A member without a Description contributes its own name.
            List<string> res = new List<string>();
            foreach (var item in Enum.GetNames(enumType))
            {
                MemberInfo[] memInfo = enumType.GetMember(item);
                // Only the first DescriptionAttribute declared directly on the member is used;
                // inherited attributes are ignored.
                object[] desc = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (desc.Length == 0)
                {
                    res.Add(item);
                }
                else
                {
                    res.Add(((DescriptionAttribute)desc[0]).Description);
                }
            }
            return res;
        }

        public static void ByteArrayToFile(String fileName, byte[] byteArray)
        {
            // FileMode.Create overwrites an existing file or creates a new one, and the whole
            // array is written.
            var _FileStream = new FileStream(fileName, FileMode.Create, System.IO.FileAccess.Write);
            _FileStream.Write(byteArray, 0, byteArray.Length);
            _FileStream.Close();
        }
    }

    //Auxiliar ComboBox item
    public class ivF1ComboboxItem<TValue>
    {

        /// <summary>
        /// These property names match the DisplayMember "Text" and ValueMember "Value" set in
        /// ivF1ArrayProbeForm.
        /// </summary>
        public string Text { get; set; }
        public TValue Value { get; set; }

        public ivF1ComboboxItem() { }
        public ivF1ComboboxItem(TValue value, string text)
        {
            this.Value = value;
            this.Text = text;
        }
        /// <summary>
        /// Returning Text makes a ComboBox show the caption even when no DisplayMember is set.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
    
}

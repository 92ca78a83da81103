/*
 * Exposes an acquisition frame's settings as browsable properties that read and write straight
 * through to a WivF1.WivUTFrame wrapper, so the frame holds no setting values of its own. The
 * three trigger-flag properties convert between the wrapper's uint fields and a [Flags] enum so a
 * flag editor can edit them bit by bit. Serialize writes each property as a string attribute on a
 * "UTFRAME" node. DeSerialize checks for that node, then AssignMembers reads the attributes back
 * through the same properties. Every property and both serialization paths use m_wrapper, so it
 * must be non-null first.
 */
using System;
using ivCommands;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using mutKernel;
using System.Drawing.Design;
using ivGUIKernel;

namespace ivF1
{
    public class ivUTFrame : ivProgrammableResource, mutISerializable
    {
        /// <summary>
        /// Wrapper for ACQ thread
        /// </summary>
        /// <remarks>
        /// Please refer to WivF1 for implementation details
        /// </remarks>
        protected WivF1.WivUTFrame m_wrapper;

        /// <summary>
        /// Wrapper for ACQ thread
        /// </summary>
        [Browsable(false)]
        public WivF1.WivUTFrame Wrapper
        {
            // Each frame property reads the wrapper given here, so replacing it switches every
            // property to the new wrapper's values at once.
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }
        /// <summary>
        /// Creates the frame on top of a wrapper
        /// </summary>
        /// <param name="wrapper"></param>
        public ivUTFrame(WivF1.WivUTFrame wrapper)
        {
            // The wrapper is stored without a null check; a null here makes every later property
            // access throw NullReferenceException.
            m_wrapper = wrapper;
        }

        /// <summary>
        /// Copy constructor, shares the wrapper
        /// </summary>
        public ivUTFrame(ivUTFrame right)
        {
            // Only the reference is copied, so both frames edit the same wrapper and a change made
            // through one is seen through the other.
            m_wrapper = right.Wrapper;

        }
        /// <summary>
        /// Each member is a distinct single bit, so sources combine by OR; for example
        /// FSC_PRF1_FLAG | FSC_SYNC_IN_FLAG gives 0x9.
        /// </summary>
        [Flags]
        public enum ivF1_PRF_VALIDATION_SOURCE_FLAGS : uint
        {
            FSC_PRF1_FLAG							            = 0x00000001,
            FSC_PRF2_FLAG							            = 0x00000002,
            FSC_MACHINE_FLAG                                    = 0x00000004,
            FSC_SYNC_IN_FLAG						            = 0x00000008,
            FSC_SW_FLAG							                = 0x00000010
        };

        [DisplayName("Enable ACQ")]
        [Browsable(true)]
        public bool EnableUT
        {
            // Nothing is cached: each get reads the wrapper's current value and each set writes it
            // immediately.
            get { return m_wrapper.EnableUT; }
            set { m_wrapper.EnableUT = value; }
        }
        [Browsable(true)]
        [DisplayName("Enable RAW")]
        public  bool EnableRAW
        {
            get { return m_wrapper.EnableRAW; }
            set { m_wrapper.EnableRAW = value; }
        }
        [Browsable(true)]
        [DisplayName("User data")]
        public uint UserData
        {
            get { return m_wrapper.UserData; }
            set { m_wrapper.UserData = value; }
        }

        [DisplayName("AT trigger flags")]        
        [Browsable(true)]
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
        public ivF1_PRF_VALIDATION_SOURCE_FLAGS ATTriggerFlags
        {
            // The cast keeps every bit of the uint, including bits no member names; such a value
            // shows as a number rather than member names.
            get { return (ivF1_PRF_VALIDATION_SOURCE_FLAGS)m_wrapper.ATTriggerFlags; }
            set { m_wrapper.ATTriggerFlags = (uint)value; }
        }
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]
        [DisplayName("RAW ASCAN trigger flags")]
        [Browsable(true)]
        public ivF1_PRF_VALIDATION_SOURCE_FLAGS RawAscanTriggerFlags
        {
            get { return (ivF1_PRF_VALIDATION_SOURCE_FLAGS)m_wrapper.RawAscanTriggerFlags; }
            set { m_wrapper.RawAscanTriggerFlags = (uint)value; }
        }
        [Editor(typeof(FlagEnumUIEditor), typeof(UITypeEditor))]        
        [DisplayName("ACQ ASCAN trigger flags")]
        [Browsable(true)]
        public ivF1_PRF_VALIDATION_SOURCE_FLAGS AcqAscanTriggerFlags
        {
            get { return (ivF1_PRF_VALIDATION_SOURCE_FLAGS)m_wrapper.AcqAscanTriggerFlags; }
            set { m_wrapper.AcqAscanTriggerFlags = (uint)value; }
        }
 
        #region Serialization
        /// <summary>
        /// Serialize frame
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="doc"></param>
        public  XmlNode Serialize(XmlNode parent,XmlDocument  doc)
        {
            // Create this node
            XmlNode node = mutXMLTools.AddObjectNode("UTFRAME", "1", this.GetType(), doc);
            // enable ut
            mutXMLTools.CreateAttribute("EnableUT", node, doc).Value = EnableUT.ToString();
            // enable raw
            mutXMLTools.CreateAttribute("EnableRAW", node, doc).Value = EnableRAW.ToString();
            // user data
            mutXMLTools.CreateAttribute("UserData", node, doc).Value = UserData.ToString();
            // AT Flags
            mutXMLTools.CreateAttribute("ATTriggerFlags", node, doc).Value = ATTriggerFlags.ToString();
            // RA trigger flag
            mutXMLTools.CreateAttribute("RawAscanTriggerFlags", node, doc).Value = RawAscanTriggerFlags.ToString();
            // AA trigger flag
            mutXMLTools.CreateAttribute("AcqAscanTriggerFlags", node, doc).Value = AcqAscanTriggerFlags.ToString();        
            // Add to parent
            parent.AppendChild(node);
            // return node
            return node;
        }
        /// <summary>
        /// Deserialize frame
        /// </summary>
        /// <param name="parent"></param>
        public  XmlNode DeSerialize(XmlNode parent)
        {
            // return this node
            XmlNode node = null;
            // Verify "This" type node
            if (1 == mutXMLTools.VerifyNode(parent, "UTFRAME", ref node))
            {
                // assign all members
                AssignMembers(node);
            }
            // Members are assigned only when VerifyNode returns 1; otherwise the frame is
            // unchanged and the caller gets whatever node VerifyNode left.
            return node;
        }
        /// <summary>
        /// Assign members
        /// </summary>
        /// <param name="parent"></param>
        protected void    AssignMembers(XmlNode parent)
        {
            // Declare temporary storage
            bool tbool = false;
            uint tuint = 0;
            // enable ut
            XmlAttribute att = parent.Attributes["EnableUT"];
            // A missing or unparsable attribute leaves the property unchanged, so partial XML
            // keeps the wrapper's current values. bool.TryParse ignores case, so it reads back the
            // "True" or "False" text that bool.ToString wrote.
            if (att != null && bool.TryParse(att.Value, out  tbool))
                EnableUT = tbool;
            // enable raw
            att = parent.Attributes["EnableRAW"];
            if (att != null && bool.TryParse(att.Value, out tbool))
                EnableRAW = tbool;
            // user data
            att = parent.Attributes["UserData"];
            // uint.TryParse rejects negative numbers and anything above 4294967295, which leaves
            // UserData unchanged.
            if (att != null && uint.TryParse(att.Value, out tuint))
                UserData = tuint;
            // AT trigger flags
            att = parent.Attributes["ATTriggerFlags"];
            if (att != null)
            {
                try
                {
                    // Enum.Parse reads the comma-separated names that ToString wrote, e.g.
                    // "FSC_PRF1_FLAG, FSC_SYNC_IN_FLAG" becomes 0x9, and it also accepts plain
                    // numbers. When parsing fails, the empty catch leaves the current flags in
                    // place.
                    ATTriggerFlags = (ivF1_PRF_VALIDATION_SOURCE_FLAGS)Enum.Parse(typeof(ivF1_PRF_VALIDATION_SOURCE_FLAGS), att.Value);
                }
                catch
                {
                }
            }
            // RA trigger flags
            att = parent.Attributes["RawAscanTriggerFlags"];
            if (att != null)
            {
                try
                {
                    // Same parse and fallback as the AT flags; a failure here does not stop the
                    // acquisition flags below from loading.
                    RawAscanTriggerFlags = (ivF1_PRF_VALIDATION_SOURCE_FLAGS)Enum.Parse(typeof(ivF1_PRF_VALIDATION_SOURCE_FLAGS), att.Value);
                }
                catch
                {

                }
            }
            // AA trigger flags
            att = parent.Attributes["AcqAscanTriggerFlags"];
            if (att != null)
            {
                try
                {
                    // This is the last attribute read; the three flag parses are independent, so
                    // any subset of them can load.
                    AcqAscanTriggerFlags = (ivF1_PRF_VALIDATION_SOURCE_FLAGS)Enum.Parse(typeof(ivF1_PRF_VALIDATION_SOURCE_FLAGS), att.Value);
                }
                catch
                {
                }
            }
        }
#endregion;
    }
}

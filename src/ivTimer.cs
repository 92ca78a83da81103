using WivF1;
using System;
using System.ComponentModel;
using mutKernel;
using System.Xml;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Drawing.Design;

namespace ivF1
{
    /// <summary>
    /// Programmable timer of the F1.
    /// </summary>
    public class ivTimer : ivProgrammableResource, mutISerializable
    {
        /// <summary>
        /// The wrapper to connect to F1
        /// </summary>
        protected WivTimer m_wrapper;
        /// <summary>
        /// Wrapper to access data from F1.
        /// </summary>
        [Browsable(false)]
        public WivTimer Wrapper
        {
            get { return this.m_wrapper; }
            set { this.m_wrapper = value; }
        }

        /// <summary>
        /// Constructor from a wrapper
        /// </summary>
        /// <param name="wrapper">Wrapper to connect to Fast F1 </param>
        public ivTimer(WivTimer wrapper)
        {
            this.m_wrapper = wrapper;
        }

        /// <summary>
        /// Constructor from another ivTimer
        /// </summary>
        /// <param name="right">Reference to another Timer</param>
        public ivTimer(ivTimer right)
        {
            // The copy shares the same wrapper object rather than a new one, so changes made
            // through either timer reach the same wrapper.
            this.m_wrapper = right.Wrapper;
        }
        /// <summary>
        ///  Value of the timer at any moment.
        /// </summary>
        [ReadOnly(true)]
        [Category ("Timer")]
        public UInt32 Value
        {
            get 
            {
                return m_wrapper.Value;
            }
            set
            {
                m_wrapper.Value = value;
            }
        }

        /// <summary>
        /// If true the trigger input reset the value
        /// </summary>
        [Browsable(true)]
        [DisplayName ("Hardware reset enable")]
        [Category("Timer")]
        public Boolean HWResetEnable 
        {
            // Every property passes straight through to the wrapper, so reads and writes always
            // use the wrapper's current state and the wrapper must be set before any property is
            // used.
            get { return this.m_wrapper.HWResetEnable; }
            set { this.m_wrapper.HWResetEnable = value; }
        }

        /// <summary>
        /// Source to reset the value
        /// </summary>
        [Category("Timer")]
        [Browsable(true)]
        [DisplayName("Reset source")]
        public WF1_SOURCE_TRIGGER ResetSource
        {
            get { return this.m_wrapper.ResetSource; }
            set { this.m_wrapper.ResetSource = value; }
        }

        /// <summary>
        /// Defintes the polarity for the trigger to reset timer
        /// </summary>
        [Category("Timer")]
        [Browsable(true)]
        [DisplayName("Reset mode")]
        public WF1_SOURCE_TRIGGER_MODE ResetMode
        {
            get { return this.m_wrapper.ResetMode; }
            set { this.m_wrapper.ResetMode = value; }
        }

        /// <summary>
        /// Period or part of 62.5MHz clock of the this Timer.
        /// </summary>
        [Browsable(true)]
        [Category("Timer")]
        [Description("Period in ticks at 62,5 Mhz")]
        [DisplayName("Period")]
        public UInt32 Period
        {
            // Period is counted in ticks of the 62.5 MHz clock, 16 ns each; for example, 62500
            // ticks is 1 ms.
            get { return this.m_wrapper.Period; }
            set { this.m_wrapper.Period = value; }
        }

        /// <summary>
        /// Returns a XMLNode representing this object. It allows XML serialization.
        /// </summary>
        /// <param name="parent">Parent node that we want to serialize this object</param>
        /// <param name="doc">General root that contains parent</param>
        /// <returns>XMLNode with the representation. Can be null if there were an error</returns>
        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // The node is built from this object's own values and attached under parent; the
            // element name "Timer" must match the name checked in DeSerialize.
            XmlNode n = mutXMLTools.AddObjectNode("Timer", "1", this.GetType(), doc);
            mutXMLTools.CreateAttribute("HWResetEnable", n, doc).Value = this.HWResetEnable.ToString();
            mutXMLTools.CreateAttribute("ResetSource", n, doc).Value = this.ResetSource.ToString();
            mutXMLTools.CreateAttribute("ResetMode", n, doc).Value = this.ResetMode.ToString();
            mutXMLTools.CreateAttribute("Period", n, doc).Value = this.Period.ToString();
            // Value is written last, after the reset and period settings, so that AssignMembers,
            // which reads the attributes in this same order, restores the timer value after its
            // configuration has been applied.
            mutXMLTools.CreateAttribute("Value", n, doc).Value = this.Value.ToString(); 
            parent.AppendChild(n);
            return n;
        }

        /// <summary>
        /// Assigns this objet's members from XML node that represents it
        /// </summary>
        /// <param name="parent">Parent node that has the serialized representation</param>
        /// <returns>XML node used to initialize this object</returns>
        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode n = null;
            // Only a result of 1 from VerifyNode leads to any member being assigned; for any other
            // result the node is returned unchanged and this timer keeps its current settings.
            int verify = mutXMLTools.VerifyNode(parent, "Timer", ref n);
            if (verify == 1)
            {
                this.AssignMembers(n);
            }
            return n;
        }

        /// <summary>
        /// Assingns members for this timer from and XMlNode that represents it.
        /// </summary>
        /// <param name="parent">XML node that has the representation of the object </param>
        protected void AssignMembers(XmlNode parent)
        {
            // Each attribute is optional: a missing attribute or one that fails to parse leaves
            // the matching property as it is, so a partial node updates only the fields it holds.
            Boolean bool_value = false;
            UInt32 value = 0;
            XmlAttribute attribute = parent.Attributes["HWResetEnable"];
            if (attribute != null)
            {
                if (Boolean.TryParse(attribute.Value, out bool_value))
                {
                    this.HWResetEnable = bool_value;
                }
            }
            attribute = parent.Attributes["ResetSource"];
            if (attribute != null)
            {
                // Unlike ResetMode just below, this parse has no try block, so an unknown or empty
                // ResetSource name throws out of AssignMembers and leaves Period and Value
                // unassigned.
                this.ResetSource = (WF1_SOURCE_TRIGGER)Enum.Parse(typeof(WF1_SOURCE_TRIGGER), attribute.Value);
               
            }
            attribute = parent.Attributes["ResetMode"];
            if (attribute != null)
            {
                try
                {
                    // An unknown mode name is swallowed here and ResetMode stays as it was, so
                    // loading can continue with the remaining attributes.
                    this.ResetMode = (WF1_SOURCE_TRIGGER_MODE)Enum.Parse(typeof(WF1_SOURCE_TRIGGER_MODE), attribute.Value);
                }
                catch (Exception)
                {
                }

            }

            attribute = parent.Attributes["Period"];
            if (attribute != null)
            {
                if (UInt32.TryParse(attribute.Value, out value))
                {
                    this.Period = value;
                }
            }

            attribute = parent.Attributes["Value"];
            if (attribute != null)
            {
                if (UInt32.TryParse(attribute.Value, out value))
                {
                    this.Value = value;
                }
            }
        }
    }
}

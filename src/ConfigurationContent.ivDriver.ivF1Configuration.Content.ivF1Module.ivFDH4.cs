using System;
using System.Collections.Generic;
using System.Xml;
using WivF1;
using mutKernel;
using System.Xml.Serialization;
using System.ComponentModel.Design;

namespace ivF1
{
    /// <summary>
    /// Module wrapper for the FDH4 board; it adds no resources of its own and delegates all storage
    /// and XML content to ivF1Module under an "FDH4" node.
    /// </summary>
    public class ivFDH4 : ivF1Module, mutISerializable
    {
        #region Properties

        protected override string NodeName { get { return "FDH4"; } }

        /// <summary>
        /// A new empty list is built on every read, so this module never accepts any transmit
        /// module and callers cannot add one through the returned list.
        /// </summary>
        protected override List<WF1_MODULE_TYPE> AllowedTxModules
        {
            get
            {
                List<WF1_MODULE_TYPE> tx_modules = new List<WF1_MODULE_TYPE>();
                return tx_modules;
            }
        }

        #endregion

        #region Constructors

        public ivFDH4(ivF1Driver driver)
            : base(driver)
        {
            // The wrapper must exist before CreateConfiguration runs, because that method casts
            // m_wrapper to WivFDH4.
            m_wrapper = new WivF1.WivFDH4(driver.Wrapper);
            CreateConfiguration();
        }

        public ivFDH4(ivFDH4 right)
            : base(right)
        {
            // The copy gets its own wrapper built on the source driver, so it does not share
            // hardware state with the source module.
            m_wrapper = new WivF1.WivFDH4(right.Driver.Wrapper);
            CreateConfiguration();
        }

        /// <summary>
        /// This constructor does not call CreateConfiguration, so any setup it performs is left to
        /// the base constructor.
        /// </summary>
        public ivFDH4(WivF1.WivFDH4 wrapper)
            : base(wrapper)
        {
        }

        #endregion

        #region Methods
        public override WivF1Module Wrapper
        {
            set
            {
                base.Wrapper = value;
            }
        }

        /// <summary>
        /// Not configurable, no parameters, hence do nothing.
        /// </summary>
        protected override void CreateConfiguration()
        {
            base.CreateConfiguration();

            WivF1.WivFDH4 w = (WivF1.WivFDH4)m_wrapper;
        }


        #region Program
        /// <summary>
        /// Program the timer
        /// </summary>
        /// <returns>True if the programming was successful</returns>
        public bool Program(ivTimer timer)
        {
            // The timer argument is not read; the wrapper programs the timer from its own state.
            return ((WivF1.WivFDH4)m_wrapper).ProgramTimer();
        }

        public bool Program(ivLed led)
        {
            // IndexOf returns -1 for a LED not in m_leds, and the cast to uint turns that into
            // 4294967295, which is passed on unchecked.
            uint led_index = (uint)m_leds.IndexOf(led);
            return ((WivF1.WivFDH4)m_wrapper).ProgramLed(led_index);
        }

        #endregion
        #region Serialize / DeSerialize
        /// <summary>
        /// Write the calibration data to an XML stream
        /// </summary>
        /// <param name="parent_node">Calibration parent node</param>
        /// <param name="doc">XML Documnet where the information is to be written</param>
        /// <returns>FDH4 Node</returns>
        public override XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // The module node is appended to the parent before base.Serialize, so the base content
            // is written inside the FDH4 node.
            XmlNode fdh4_node = mutXMLTools.AddObjectNode(this.NodeName, "1", this.GetType(), doc);
            parent.AppendChild(fdh4_node);

            XmlNode my_node = base.Serialize(fdh4_node, doc);

            return my_node;
        }

        /// <summary>
        /// Resovler DeSerialize.
        /// </summary>
        /// <param name="board_node">node</param>
        /// <returns>Calibration node</returns>
        public override XmlNode DeSerialize(XmlNode board_node)
        {
            // VerifyNode is called with a null parent, so board_node itself is checked as the FDH4
            // node rather than searched for a child.
            XmlNode fdh4_module_node = board_node;            
            int return_val = mutXMLTools.VerifyNode(null, NodeName, ref fdh4_module_node);
            if (return_val == 1)
            {
                AssignMembers(fdh4_module_node);
            }
            // The base class deserializes from the checked node even when verification fails, so
            // it also runs on a node with a different name.
            return base.DeSerialize(fdh4_module_node);
        }

        /// <summary>
        /// Assigns the members from a configuration file to the class MEMBERS
        /// </summary>
        /// <param name="node_fmb4">The whole file stream</param>
        protected void AssignMembers(XmlNode node_fsc)
        {

        }
        #endregion

        #region Set Up
        /// <summary>
        /// Write the calibration data to an XML stream
        /// </summary>
        /// <param name="parent_node">Calibration parent node</param>
        /// <param name="doc">XML Documnet where the information is to be written</param>
        /// <returns>Calibration node</returns>
        public override XmlNode SerializeSettingsUp(XmlNode parent, XmlDocument doc)
        {
            XmlNode fdh4_node = mutXMLTools.AddObjectNode(this.NodeName, "1", this.GetType(), doc);
            parent.AppendChild(fdh4_node);
            XmlNode my_node = base.SerializeSettingsUp(fdh4_node, doc);

            return my_node;
        }

        public override XmlNode DeSerializeSettingsUp(XmlNode board_node)
        {
            XmlNode fdh4_module_node = board_node;
            int return_val = mutXMLTools.VerifyNode(null, NodeName, ref fdh4_module_node);
            if (return_val == 1)
            {
                AssignMembersSettingsUp(fdh4_module_node);
            }
            return base.DeSerializeSettingsUp(fdh4_module_node);
        }

        protected void AssignMembersSettingsUp(XmlNode node)
        {

        }
        #endregion

        #region FREE
        /// <summary>
        /// Returns 0 because this module has no digital inputs.
        /// </summary>
        public override int GetNumberOfDigitalInputs()
        {
            return 0;
        }
        #endregion
        #endregion
    }
}

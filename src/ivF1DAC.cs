using System;
using System.Linq;
using mutKernel;
using WivF1;
using System.Xml;
using System.ComponentModel;

namespace ivF1
{
    /// <summary>
    /// Represents a programmable DAC.
    /// </summary>
    public class ivF1DAC : ivProgrammableResource, mutKernel.mutISerializable
    {
        #region MODE enumeration

        /// <summary>
        /// Defines the different ways of setting a DAC.
        /// </summary>
        public enum MODE
        {
            /// <summary>
            /// Setting values in order to compose gain words.
            /// </summary>
            DAC_GAIN = 0,
            /// <summary>
            /// Setting values in order to compose attenuation words.
            /// </summary>
            DAC_ATTENUATION = 1
        }

        #endregion

        #region Protected fields

        /// <summary>
        /// Stores the wrapper associated to VHDL environment.
        /// </summary>
        protected WivDAC m_wrapper;

        #endregion

        /// <summary>
        /// Gets or sets the wrapper associated to VHDL environment.
        /// </summary>
        [Browsable(false)]
        public WivDAC Wrapper
        {
            // The setter replaces the wrapper, and Enable, PointsNumber and every point method use
            // it, so later reads and writes act on the new hardware object.
            get { return m_wrapper; }
            set { m_wrapper = value; }
        }

        #region Constructors and destructors

        /// <summary>
        /// Creates a new instance of the class ivF1DAC.
        /// </summary>
        /// <param name="wrapper">Stores the wrapper associated to VHDL environment.</param>
        public ivF1DAC(WivDAC wrapper)
        {
            // Enable is written after the wrapper is stored because the Enable setter writes
            // straight into the wrapper.
            m_wrapper = wrapper;
            Enable = false;
            Mode = MODE.DAC_ATTENUATION;
            ReferenceLevel = 0.0;
        }

        /// <summary>
        /// Creates a new instance of the class ivF1DAC with the parameters of the instance passed as argument.
        /// </summary>
        /// <param name="right">Instance to copy the parameters from.</param>
        public ivF1DAC(ivF1DAC right)
        {
            // The wrapper reference is taken from the source before Enable is assigned, since
            // Enable lives in the wrapper and not in this object.
            m_wrapper = right.Wrapper;
            Mode = right.Mode;
            ReferenceLevel = right.ReferenceLevel;
            Enable = right.Enable;
        }

        #endregion


        #region Public Members

         /// <summary>
        /// Gets or sets the reference gain level.
        /// </summary>
        public double ReferenceLevel { get; set; }

        /// <summary>
        /// Gets or sets the mode to compose the DAC specific codewords.
        /// </summary>
        public MODE Mode { get; set; }

        /// <summary> Enables the dynamic DAC profile </summary>
        public bool Enable
        {
            // Enable has no field of its own here: reading or writing it goes through the wrapper.
            get { return m_wrapper.Enable; }
            set { m_wrapper.Enable = value; }
        }

        /// <summary> Number of points that define the trapezoidal function which represents the variations of the gain over the time. Those points represent changes of gain in the DAC.</summary>
        public uint PointsNumber
        {
            // The point count is held by the wrapper and indexes the points that GetPoint,
            // SetPoint and RemovePoint accept, from 0 to PointsNumber - 1.
            get { return m_wrapper.PointsNumber; }
            set { m_wrapper.PointsNumber = value; }
        }

        /// <summary>
        /// Removes all the points stored in the DAC for the dynamic profile.
        /// </summary>
        public void ClearPoints()
        {
            m_wrapper.ClearPoints();
        }

        /// <summary>
        /// Adds a new point to the DAC profile, gets the gain value (in dB) from a ivF1Setting instance.
        /// </summary>
        /// <param name="point">Stores the structure with the information of the new point.</param>
        /// <param name="setting">Stores the ivF1Setting instance to read the gain value.</param>
        public void AddPoint(WDACFPR8_POINT point, ivSetting setting)
        {
            m_wrapper.AddPoint(point, setting.Wrapper);
        }

        /// <summary>
        /// Adds a new point to the profile given the step, loads the gain value according to the DAC mode.
        /// </summary>
        /// <param name="point">Stores the step number.</param>
        public void AddPoint(WDACFPR8_POINT point)
        {
            m_wrapper.AddPoint(point);
        }

        /// <summary>
        /// Removes the point indicated by the index.
        /// </summary>
        /// <param name="index">Stores the index of the point to remove</param>
        public void RemovePoint(uint index)
        {
            m_wrapper.RemovePoint(index);
        }

        /// <summary>
        /// Gets the point indicated by the index.
        /// </summary>
        /// <param name="index">Stores the index of the point to retreive.</param>
        public WDACFPR8_POINT GetPoint(uint index)
        {
            return m_wrapper.GetPoint(index);
        }

        /// <summary>
        /// Sets a new configuration for a given point with an ivF1Setting class.
        /// </summary>
        /// <param name="index">Stores the index of the point to set the new configuration.</param>
        /// <param name="point">Stores the point structure with the information to set.</param>
        /// <param name="setting">Stores the setting instance with the information to set.</param>
        public void SetPoint(uint index, WDACFPR8_POINT point, ivSetting setting)
        {
            m_wrapper.SetPoint(index, point, setting.Wrapper);
        }

        #endregion

        #region IPXML serialization

        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            // Mode and ReferenceLevel are stored only in this object and not in the wrapper, so
            // this XML is the only place they are persisted.
            XmlNode thisNode = mutXMLTools.AddObjectNode("DAC", "1", this.GetType(), doc);


            mutXMLTools.CreateAttribute("Enable", thisNode, doc).Value = Enable.ToString();
            // The attribute name "ReferenceLinear" is what AssignMembers reads back, so the two
            // must stay the same. The double goes through the culture helper, not plain ToString.
            mutXMLTools.CreateAttribute("ReferenceLinear", thisNode, doc).Value = ivCultureHelper.DoubleToString(ReferenceLevel);
            mutXMLTools.CreateAttribute("Mode", thisNode, doc).Value = Mode.ToString();
            // Each profile point becomes one "Point" child, in index order. Loading appends them
            // in document order, so the order survives a save and reload.
            for (uint i = 0; i < this.PointsNumber; i++)
            {
                XmlNode PointNode = mutXMLTools.AddObjectNode("Point", "1", this.GetType(), doc);
                WDACFPR8_POINT point = this.GetPoint(i);
                mutXMLTools.CreateAttribute("Time", PointNode, doc).Value = point.Time.ToString();
                mutXMLTools.CreateAttribute("Gain", PointNode, doc).Value = point.Gain.ToString();

                thisNode.AppendChild(PointNode);
            }
            parent.AppendChild(thisNode);

            return thisNode;
        }

        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode thisNode = null;
            // The DAC node is looked up under the parent here. The digital input and output
            // classes instead check the node passed in.
            int verify = mutXMLTools.VerifyNode(parent, "DAC", ref thisNode);
            if (verify == 1)
            {
                // Assign the members properly
                AssignMembers(thisNode);
            }
            // The node is returned whether or not verification succeeded, so a non-null result
            // does not mean any member was assigned.
            return thisNode;
        }

        /// <summary>
        /// Sets the deserialized members like this library
        /// </summary>
        /// <param name="parent">Stores the xml parent node.</param>
        protected void AssignMembers(XmlNode parent)
        {
            bool b_data = false;
            uint u_data = 0;
            int i_data = 0;
            double d_data = 0.0;

            // For every attribute, a missing or unparsable value leaves the current property
            // unchanged rather than resetting it.
            XmlAttribute attrib = parent.Attributes["Enable"];
            if (attrib != null)
                if (Boolean.TryParse(attrib.Value, out b_data))
                    this.Enable = b_data;

            attrib = parent.Attributes["ReferenceLinear"];
            if (attrib != null)
                if (ivCultureHelper.TryParseDouble(attrib.Value, out d_data))
                    this.ReferenceLevel = d_data;
            

            attrib = parent.Attributes["Mode"];
            if (attrib != null)
                try
                {
                    // Enum.Parse is case-sensitive and throws on unknown names. The empty catch
                    // keeps the previous Mode in that case.
                    Mode = (MODE)(Enum.Parse(typeof(MODE), attrib.Value));
                }
                catch { }


            // The existing profile is cleared even when the node has no Point children, so loading
            // such a node leaves an empty profile.
            this.ClearPoints();

            XmlNodeList nodeList = parent.SelectNodes("Point");
            foreach (XmlNode child in nodeList)
            {
                XmlNode ChildNode = child;
                // Each child is verified by itself, and a child that fails verification is skipped
                // without stopping the remaining points.
                int verifyChild = mutXMLTools.VerifyNode(null, "Point", ref ChildNode);
                if (verifyChild == 1)
                {
                    // A missing or unparsable Time or Gain keeps the value of a freshly
                    // constructed point. A bad point is still added.
                    WDACFPR8_POINT point = new WDACFPR8_POINT();
                    attrib = ChildNode.Attributes["Time"];
                    if (attrib != null)
                        if (UInt32.TryParse(attrib.Value, out u_data))
                            point.Time = u_data;

                    attrib = ChildNode.Attributes["Gain"];
                    if (attrib != null)
                        if (Int32.TryParse(attrib.Value, out i_data))
                            point.Gain = i_data;

                    this.AddPoint(point);
                }
            }
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

using ivF1.ActiveChannelCondition.Interfaces;
using ivF1.ActiveChannelCondition.Exceptions;
using System.Xml;
using mutKernel;

namespace ivF1.ActiveChannelCondition.Implementations
{
    /// <summary>
    /// Manager class of the active channel conditions, this class is used to add and remove conditions
    /// </summary>
    public class ivF1ActiveChannelConditionManager : IivF1ActiveChannelConditionManager, mutISerializable
    {
        #region Members
        /// <summary>
        /// A list with all the active channel conditions
        /// </summary>
        private List<IivF1ActiveChannelCondition> m_active_channel_conditions = null;
        #endregion

        #region Events
        ivF1ActiveChannelConditionDelegate m_condition_added;
        ivF1ActiveChannelConditionDelegate m_condition_removed;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of the Active channel condition manager
        /// </summary>
        public ivF1ActiveChannelConditionManager()
        {
            m_active_channel_conditions = new List<IivF1ActiveChannelCondition>();
        }
        #endregion

        #region Conditions Management

        /// <summary>
        /// Removes all added active channel conditions
        /// </summary>
        public void RemoveAllConditions()
        {
            m_active_channel_conditions.Clear();
        }

        /// <summary>
        /// Adds the given Active Channel Condition
        /// </summary>
        /// <param name="condition">Condition to be added</param>
        /// <exception cref="ivF1ActiveChannelConditionException">The condition is already added.</exception>
        /// <exception cref="ivF1ActiveChannelConditionException">Another condition with the same name already exists.</exception>
        public void AddCondition(IivF1ActiveChannelCondition condition)
        {
            // Duplicates are judged by the condition's own equality, and a repeat add throws
            // instead of being ignored.
            if (m_active_channel_conditions.Contains(condition))
                throw new ivF1ActiveChannelConditionException("The condition has been already added");

            // Name matching is ordinal and case-sensitive, so names differing only by case may
            // both be added. A null Name on an existing condition throws here.
            if (m_active_channel_conditions.Any(c => c.Name.Equals(condition.Name)))
                throw new ivF1ActiveChannelConditionException("The condition name is already in use");

            // The event fires only after the list holds the condition, so handlers that look it up
            // will find it.
            m_active_channel_conditions.Add(condition);
            
            if(m_condition_added != null)
                m_condition_added(condition);
        }

        /// <summary>
        /// Removes the given active channel condition
        /// </summary>
        /// <param name="condition">Condition to be removed</param>
        /// <exception cref="ivF1ActiveChannelConditionException">The condition is not added.</exception>
        public void RemoveCondition(IivF1ActiveChannelCondition condition)
        {
            // List.Remove drops only the first match and returns false when nothing matched, which
            // becomes the exception; the event is then skipped.
            if (!m_active_channel_conditions.Remove(condition))
                throw new ivF1ActiveChannelConditionException("The condition given is not in the Active Channel Condition Manager");

            if(m_condition_removed != null)
                m_condition_removed(condition);
        }

        /// <summary>
        /// Gets a condition by its name
        /// </summary>
        /// <param name="name">Name of the condition</param>
        /// <returns>Condition with the given name, returns null if that name does not exist in the Active Channel Condition Manager</returns>
        public IivF1ActiveChannelCondition GetConditionByName(string name)
        {
            // The constructor always sets the list, so this check can only guard against it being
            // reset elsewhere.
            if (m_active_channel_conditions == null)
                return null;

            // SingleOrDefault throws if two entries match; AddCondition's name check keeps names
            // unique, so the result is one condition or null.
            return m_active_channel_conditions.SingleOrDefault(c => string.Equals(name, c.Name));
        }

        /// <summary>
        /// Gets a list with all the available condition 
        /// </summary>
        public List<IivF1ActiveChannelCondition> GetConditions()
        {
            // A copy is returned so callers cannot change the manager's list, and Serialize can
            // iterate without trouble if conditions change meanwhile.
            return new List<IivF1ActiveChannelCondition>(m_active_channel_conditions);
        }
        #endregion

        #region IivF1ActiveChannelConditionManager Members

        /// <summary>
        /// Event called when a new condition is added
        /// </summary>
        public event ivF1ActiveChannelConditionDelegate ConditionAdded
        {
            // Handlers are kept in the private delegates, which the add and remove methods invoke
            // directly after a null check.
            add { m_condition_added += value; }
            remove { m_condition_added -= value; }
        }

        /// <summary>
        /// Event called when a condition is removed
        /// </summary>
        public event ivF1ActiveChannelConditionDelegate ConditionRemoved
        {
            add { m_condition_removed += value; }
            remove { m_condition_removed -= value; }
        }         

        #endregion

        #region mutISerializable Members
        /// <summary>
        /// Serializer of the class
        /// </summary>
        /// <param name="parent">Parent node</param>
        /// <param name="doc">XML document</param>
        /// <returns>Serialized node</returns>
        public System.Xml.XmlNode Serialize(System.Xml.XmlNode parent, System.Xml.XmlDocument doc)
        {            
            //Create the class node
            XmlNode node = mutXMLTools.AddObjectNode("ActiveChannelConditionManager", "1", GetType(), doc);
            
            //Conditions node            
            XmlNode conditions_node = doc.CreateElement("ActiveChannelConditions");            

            //Serialize the active channel conditions
            foreach (IivF1ActiveChannelCondition cond in GetConditions())
                conditions_node.AppendChild(cond.Serialize(conditions_node, doc));

            // The node is attached to the parent here and also returned, so callers must not
            // append it again.
            node.AppendChild(conditions_node);
            parent.AppendChild(node);

            return node;
        }
        /// <summary>
        /// DeSerializer of the class
        /// </summary>
        /// <param name="parent">Parent node</param>
        /// <returns>Serialized node</returns>
        public System.Xml.XmlNode DeSerialize(System.Xml.XmlNode parent)
        {
            XmlNode node = null;
            // Members are assigned only when VerifyNode returns 1; any other result leaves the
            // current conditions untouched and returns node as VerifyNode left it.
            int res = mutXMLTools.VerifyNode(parent, "ActiveChannelConditionManager", ref node);
            if (res == 1)
            {                
                AssignMembers(node);
            }
            return node;
        }
        /// <summary>
        /// Assigns the class members from the given node
        /// </summary>
        protected void AssignMembers(XmlNode node)
        {
            //Pick the conditions nodes
            XmlNodeList conditions_nodes = node.SelectNodes("ActiveChannelConditions")[0].SelectNodes("MachineToolActiveChannelCondition");
            // SelectNodes returns an empty list, not null, when nothing matches, so existing
            // conditions are cleared even if the saved list is empty. A missing
            // ActiveChannelConditions element throws on the indexer above instead.
            if (conditions_nodes != null)
            {
                //Remove all previous conditions
                RemoveAllConditions();

                global::ivF1.MachineTool.Implementations.ivF1MachineToolActiveChannelCondition mtacc;

                //Iterate each node
                foreach(XmlNode condition_node in conditions_nodes)
                {
                    //Create the condition
                    mtacc = null; 
                    // Nodes without a ClassName attribute are skipped without creating anything.
                    XmlAttribute classname_attrib = condition_node.Attributes["ClassName"];
                    if (classname_attrib != null)
                    {
                        // Any failure to resolve the type, create it, cast it, read it or add it
                        // skips that one node, so one bad or duplicate entry does not stop the
                        // rest from loading.
                        try
                        {
                            // Type.GetType returns null for a name it cannot resolve, and
                            // CreateInstance then throws, which the catch turns into a skip.
                            Type cond_type = Type.GetType(classname_attrib.Value);
                            mtacc = (global::ivF1.MachineTool.Implementations.ivF1MachineToolActiveChannelCondition)Activator.CreateInstance(cond_type);
                            mtacc.DeSerialize(condition_node);
                            AddCondition(mtacc);
                        }
                        catch { continue;}
                    }               
                } 

            }
        }
        #endregion
    }
}

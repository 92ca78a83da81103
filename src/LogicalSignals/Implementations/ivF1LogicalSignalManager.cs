/*
 * Keeps the registered signal types and the list of logical signals, and checks each new signal
 * against the ranges, names and type rules of the signals already present. On each refresh it
 * turns the physical input snapshot into signal values and fires type actions. Types must be
 * registered before signals are added or loaded, because AddLogicalSignal reads the signal's type
 * settings and loading swaps in the registered type by id. Writes to the signal list, and the copy
 * taken for refresh, go through one lock, so refresh works over its own copy while the list
 * changes; the type list has no lock. Actions are not run directly but handed to the action
 * invoker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ivF1.LogicalSignals.Entities;
using ivF1.LogicalSignals.Exceptions;
using ivF1.LogicalSignals.Interfaces;
using ivKernel;
using mutKernel;
using System.Windows.Forms;

namespace ivF1.LogicalSignals.Implementations
{
    public class ivF1LogicalSignalManager : IivF1LogicalSignalManager, mutISerializable
    {
        private IivF1PhysicalSignalHighLevelStatusProvider m_physicalSignalProvider;
        private List<ivF1LogicalSignalType> m_logicalSignalTypes;
        private List<ivF1LogicalSignal> m_logicalSignals;
        private readonly object m_logicalSignalsLock = new object();
        
        private IivActionInvoker m_actionInvoker;

        public event ivF1LogicalSignalDelegate LogicalSignalAdded;
        public event ivF1LogicalSignalDelegate LogicalSignalRemoved;

        /// <summary>
        /// Makes AnyChange signals fire on the first refresh, when there is no earlier value to
        /// compare with. It is cleared at the end of that pass.
        /// </summary>
        private bool m_is_first_refresh_status = true;

        public ivF1LogicalSignalManager(IivF1PhysicalSignalHighLevelStatusProvider physicalSignalProvider, IivActionInvoker actionInvoker)
        {
            m_physicalSignalProvider = physicalSignalProvider;
            m_logicalSignalTypes = new List<ivF1LogicalSignalType>();
            m_logicalSignals = new List<ivF1LogicalSignal>();
            m_actionInvoker = actionInvoker;
        }

        /// <summary>
        /// Contains uses Equals, which the type class does not override, so only the very same
        /// instance is rejected.
        /// </summary>
        public void RegisterLogicalSignalType(ivF1LogicalSignalType type)
        {
            if (m_logicalSignalTypes.Contains(type))
            {
                throw new ivF1LogicalSignalTypeAlreadyLoadedException(type, "The new logical signal type to be registered have been registered yet");
            }
            m_logicalSignalTypes.Add(type);
        }

        /// <summary>
        /// The checks run in this order, and the first failure throws: width for single-bit types,
        /// overlap, duplicate name, unique type, then upper bound. Type and Range must not be null.
        /// The checks read the list outside the lock; only the add itself is locked.
        /// </summary>
        public void AddLogicalSignal(ivF1LogicalSignal logicalSignal)
        {
            if (!logicalSignal.Type.AdmitsSeveralBits)
            {
                // A single-bit type allows only First equal to Last: 4..4 passes and 4..5 throws.
                if (logicalSignal.Range.Last - logicalSignal.Range.First > 0)
                {
                    throw new ivF1LogicalSignalRangeException(logicalSignal.Range, "The new logical signal to be registered is a single bit signal and its range has more than one digital input");
                }
            }
            // Inclusive ranges overlap when each starts no later than the other ends. Take an
            // existing range 4..7. A new range 6..9 gives 4 <= 9 and 7 >= 6, so it throws. A new
            // range 8..9 gives 7 < 8, so it passes.
            if (m_logicalSignals.Exists(ls => ls.Range.First <= logicalSignal.Range.Last && !(ls.Range.Last < logicalSignal.Range.First)))
            {
                throw new ivF1LogicalSignalRangeException(logicalSignal.Range, "The range of the new logical signal to be registered overlaps with the range of the logical signals already registered");
            }
            if (m_logicalSignals.Exists(ls => ls.Name.Equals(logicalSignal.Name)))
            {
                throw new ivF1LogicalSignalNameException(logicalSignal, "The new logical signal to be registered have the same name that another one which has been already registered");
            }
            // Type equality is by instance, so this finds signals that share the same registered
            // type object.
            if (logicalSignal.Type.Unique)
            {
                bool ls_type_unique = m_logicalSignals.Exists(ls => ls.Type.Equals(logicalSignal.Type));
                if (ls_type_unique)
                {
                    throw new ivF1LogicalSignalUniqueException(logicalSignal, "The new logical signal has a unique type and there is another one with the same type already registered");
                }
            }
            // Indexes are zero-based: with 16 inputs, Last 15 passes and Last 16 throws.
            if ((long) logicalSignal.Range.Last >= m_physicalSignalProvider.NumberOfPhysicalSignals())
            {
                throw new ivF1LogicalSignalRangeException(logicalSignal.Range, "The last range is out of bounds");
            }
            
            lock (m_logicalSignalsLock) m_logicalSignals.Add(logicalSignal);

            // Raised on the caller's thread after the signal is in the list.
            if (LogicalSignalAdded != null)
            {
                LogicalSignalAdded(logicalSignal);
            }
        }

        /// <summary>
        /// Raises the removed event even if the signal was not in the list.
        /// </summary>
        public void RemoveLogicalSignal(ivF1LogicalSignal logicalSignal)
        {
            lock (m_logicalSignalsLock) m_logicalSignals.Remove(logicalSignal);
            if (LogicalSignalRemoved != null)
            {
                LogicalSignalRemoved(logicalSignal);
            }
        }

        /// <summary>
        /// The list is new, but its elements are the same type instances.
        /// </summary>
        public IList<ivF1LogicalSignalType> GetRegisteredTypes()
        {
            //  no es referencia
            List<ivF1LogicalSignalType> list = new List<ivF1LogicalSignalType>(m_logicalSignalTypes);
            return list;
        }

        public IList<ivF1LogicalSignal> GetLogicalSignals()
        {
            //  no es referencia
            lock (m_logicalSignalsLock)
            {
                List<ivF1LogicalSignal> list = new List<ivF1LogicalSignal>(m_logicalSignals);
                return list;
            }
        }

        /// <summary>
        /// Removes signals from the end one at a time so that each one raises LogicalSignalRemoved,
        /// unlike ClearSignalsAndTypes.
        /// </summary>
        public void RemoveAllLogicalSignals()
        {
            while (m_logicalSignals.Any())
            {
                RemoveLogicalSignal(m_logicalSignals.Last());
            }
        }

        /// <summary>
        /// Reads the hardware once, then evaluates every signal against that one snapshot, so all
        /// signals in a pass see a consistent state. It runs on the worker thread over a copy of
        /// the list, so the UI thread may add, remove or clear signals meanwhile.
        /// </summary>
        public void RefreshStatus()
        {
            m_physicalSignalProvider.RefreshPhysicalSignalHighLevelStatus();
            var physicalStatus = m_physicalSignalProvider.GetPhysicalSignalHighLevelStatus();
            
            foreach (var signal in GetLogicalSignals())
            {
                bool anyActiveLogicalSignalAndAction = false;
                switch (signal.Type.DetectionType)
                {
                    // Level types compare the whole range value. A three-bit HighLevel signal with
                    // bits 0 and 1 set reads 3 and does not fire; only a value of exactly 1 fires.
                    // LowLevel fires only when every bit in the range is off.
                    case ivF1LogicalSignalType.SignalDetectionType.HighLevel:
                        signal.CurrentValue = GetIntValueFromBitRange(signal.Range, physicalStatus);
                        anyActiveLogicalSignalAndAction = (signal.CurrentValue) == 1;
                        break;
                    case ivF1LogicalSignalType.SignalDetectionType.LowLevel:
                        signal.CurrentValue = GetIntValueFromBitRange(signal.Range, physicalStatus);
                        anyActiveLogicalSignalAndAction = (signal.CurrentValue) == 0;
                        break;
                    // Fires whenever the value differs from the one stored on the previous pass,
                    // and fires on the first pass regardless.
                    case ivF1LogicalSignalType.SignalDetectionType.AnyChange:
                        var tmpCurrentValue = signal.CurrentValue;
                        signal.CurrentValue = GetIntValueFromBitRange(signal.Range, physicalStatus);
                        anyActiveLogicalSignalAndAction = ((signal.CurrentValue != tmpCurrentValue) || m_is_first_refresh_status);
                        break;
                    // Edge types read only the first input of the range and store 1 or 0 as the
                    // value.
                    case ivF1LogicalSignalType.SignalDetectionType.RisingEdge:
                        signal.CurrentValue = (physicalStatus.RisingEdgeDetectedInPhysicalSignal((int)signal.Range.First)) ? 1 : 0;
                        anyActiveLogicalSignalAndAction = (signal.CurrentValue) == 1;
                        break;
                    case ivF1LogicalSignalType.SignalDetectionType.FallingEdge:
                        signal.CurrentValue = (physicalStatus.FallingEdgeDetectedInPhysicalSignal((int)signal.Range.First)) ? 1 : 0;
                        anyActiveLogicalSignalAndAction = (signal.CurrentValue) == 1;
                        break;
                }
                
                // Fires once per pass while the condition holds, so a level signal calls its
                // action on every refresh for as long as it stays active.
                if (anyActiveLogicalSignalAndAction && signal.Type.Action != null)
                {
                    //  El signal action está wrappeado porque el invoke tiene que ejecutar en el hilo del formulario propietario.
                    m_actionInvoker.InvokeAction(() => signal.Type.Action(this, signal));
                }
            }

            if (m_is_first_refresh_status)
            {
                m_is_first_refresh_status = false;
            }
        }

        /// <summary>
        /// Clears both lists without raising LogicalSignalRemoved. Types must be registered again
        /// before any signal is added.
        /// </summary>
        public void ClearSignalsAndTypes()
        {
            m_logicalSignalTypes.Clear();
            lock (m_logicalSignalsLock) m_logicalSignals.Clear();
        }

        /// <summary>
        /// Packs the range into an integer with First as the least significant bit. Example: range
        /// 4..6 with input 4 off and inputs 5 and 6 on gives bits [off, on, on], so the value is 0
        /// + 2 + 4 = 6. If First exceeds Last, no input is read and the result is 0.
        /// </summary>
        public static int GetIntValueFromBitRange(ivF1PhysicalSignalRange range, IivF1PhysicalSignalHighLevelStatus physicalStatus)
        {
            var rangeBits = new List<bool>();
            //  Necesitaríamos conocer el número total de bits de la señal para construir un entero de los bits del rango que puede estar fuera de la encoding data range, pero no tenemos un acceso sencillo a la estructura StreamInfo por tanto nos bastamos solo con el encoding data range e ignoramos que pueda haber señales de menor rango ó frame counter que impliquen mayores rangos que el encoding data range
            for (int index = (int)range.First; index <= range.Last; index++)
            {
                rangeBits.Add(physicalStatus.IsPhysicalSignalActive(index));
			}

			int val = 0;
			for (int index = rangeBits.Count - 1; index >=0 ; index--)
			{
				if (rangeBits[index])
				{
					val += (int)Math.Pow(2, index);
				}
			}

			return val;
		}

        #region Serialization

        /// <summary>
        /// Writes only the signals, one child each, in list order. Types are not saved, so the same
        /// types must be registered before loading.
        /// </summary>
        public XmlNode Serialize(XmlNode parent, XmlDocument doc)
        {
            XmlNode nodeLogicalSignalManager = mutXMLTools.AddObjectNode("LogicalSignalManager", "1", GetType(), doc);

            parent.AppendChild(nodeLogicalSignalManager);

            foreach (ivF1LogicalSignal ls in m_logicalSignals)
            {
                ls.Serialize(nodeLogicalSignalManager, doc);
            }

            return nodeLogicalSignalManager;
        }

        public XmlNode DeSerialize(XmlNode parent)
        {
            XmlNode myNode = null;
            int r = mutXMLTools.VerifyNode(parent, "LogicalSignalManager", ref myNode);
            if (r == mutXMLTools.CreateObjectResult.FOUND)
            {
                AssignMembers(myNode);
            }
            return myNode;
        }

        /// <summary>
        /// Replaces the signal list with a new one, then builds, fills and adds each child in turn,
        /// so every loaded signal passes the same checks and raises LogicalSignalAdded. If no
        /// registered type has the saved id, the bare loaded type stays, with HighLevel detection,
        /// no action and single-bit width.
        /// </summary>
        private void AssignMembers(XmlNode node)
        {
            lock (m_logicalSignalsLock) m_logicalSignals = new List<ivF1LogicalSignal>();

            ivF1LogicalSignal ls = null;
            foreach (XmlNode childNode in node.ChildNodes)
            {
                ls = mutXMLTools.CreateObjectFromNode(childNode) as ivF1LogicalSignal;
                ls.DeSerialize(childNode);
                // The saved type holds only its id: take the registered type, with its detection and action.
                ls.Type = m_logicalSignalTypes.Find(t => t.UniqueId == ls.Type.UniqueId) ?? ls.Type;
                // Only range failures are caught: they are logged and that signal is skipped. Name
                // and unique-type failures propagate and stop the load, keeping the signals
                // already added.
                try
                {
                    AddLogicalSignal(ls);
                }
                catch (ivF1LogicalSignalRangeException ex)
                {
                    mutLog.Add(mutLog.MessageTypes.ERROR, ex.Message, mutLog.CategoryTypes.SERIALIZATION);
                }
            }
        }

        #endregion
    }
}

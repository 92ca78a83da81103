/*
 * Builds, once in the constructor, a flat list of every digital input of every module, numbered
 * from 0 across modules in the order the provider returns them. Example: a module with 8 inputs
 * followed by one with 4 gives indexes 0 to 7 for the first module and 8 to 11 for the second.
 */
using System.Collections.Generic;
using ivF1.LogicalSignals.Entities;
using ivF1.LogicalSignals.Interfaces;


namespace ivF1.LogicalSignals.Implementations
{
    public class ivF1PhysicalSignalDetector : IivF1PhysicalSignalDetector
    {
        private IivF1PhysicalSignalModuleProvider m_physical_signal_module_provider { get; set; }
        private List<ivF1PhysicalSignal> m_physical_signals { get; set; }

        public ivF1PhysicalSignalDetector(IivF1PhysicalSignalModuleProvider provider)
        {
            m_physical_signal_module_provider = provider;
            m_physical_signals = new List<ivF1PhysicalSignal>();
            var physical_signal_index = 0;
            foreach (var module in m_physical_signal_module_provider.GetAllModules())
            {
                for (var physical_signal_module_index = 0; physical_signal_module_index < module.GetNumberOfDigitalInputs(); physical_signal_module_index++)
                {
                    var signal = new ivF1PhysicalSignal(physical_signal_index++, module.GetModuleName());
                    m_physical_signals.Add(signal);
                }
            }
        }

        /// <summary>
        /// Returns the stored list itself, so any change a caller makes shows in later calls.
        /// </summary>
        public List<ivF1PhysicalSignal> DetectAllPhysicalSignals()
        {
            return m_physical_signals;
        }
    }
}

using System.Collections.Generic;

namespace ivF1.LogicalSignals.Implementations
{
    public class ivF1PhysicalSignalModuleProvider : Interfaces.IivF1PhysicalSignalModuleProvider
    {
        List<Interfaces.IivF1PhysicalSignalModule> m_all_modules;

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="fsc">Reference to the NI equipment. Mandatory.</param>
        public ivF1PhysicalSignalModuleProvider(ivFSC fsc)
        {
            m_all_modules = new List<Interfaces.IivF1PhysicalSignalModule>();

            // Builds one wrapper per module, in the order returned by GetAllModules. Each wrapper
            // searches the whole module list again, so the cost grows with the square of the
            // module count.
            fsc.GetAllModules().ForEach(e => m_all_modules.Add(new ivF1PhysicalSignalModule(e,fsc)));

        }

        /// <summary>
        /// Returns all the available modules that can provide information about digital inputs. This approach makes useful groups
        /// multiple digital input senders.
        /// </summary>
        /// <returns>list of available modules</returns>
        public List<Interfaces.IivF1PhysicalSignalModule> GetAllModules()
        {
            // Returns the internal list itself, so changes made by a caller show up in the
            // provider.
            return m_all_modules;
        }
    }
}

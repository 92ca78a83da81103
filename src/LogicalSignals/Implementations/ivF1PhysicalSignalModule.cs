using System;

namespace ivF1.LogicalSignals.Implementations
{
    /// <summary>
    /// Contains basic information to generate the Physical Signal name.
    /// </summary>
    public class ivF1PhysicalSignalModule : Interfaces.IivF1PhysicalSignalModule
    {
        /// <summary>
        /// The name and the input count are worked out once here and never refreshed afterwards.
        /// </summary>
        string m_name;
        int m_number_of_inputs;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="module">Reference to a valid module.</param>
        /// <param name="fsc">Reference to the cFSC.</param>
        public ivF1PhysicalSignalModule(ivF1Module module, ivFSC fsc)
        {
            // Searches the module reference in the fsc list, to obtain the index
            bool found = false;
            // Declared outside the loop because its value after the loop (the module index) is used
            // to build the name.
            uint i;
            // The bound is the count of all modules, and the same index is passed to whichever
            // per-type getter the switch picks.
            for (i = 0; i < fsc.GetAllModules().Count; i++)
            {
                // Each case compares by reference, so only this exact instance matches, not an
                // equal copy.
                switch (module.ModuleType)
                {
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FDH4:
                        if (Object.ReferenceEquals(module, fsc.GetFDH4Module(fsc, i)))
                            found = true;
                        break;
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FMI12:
                        if (Object.ReferenceEquals(module, fsc.GetFMI12Module(fsc, i)))
                            found = true;
                        break;

                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8:
                        if (Object.ReferenceEquals(module, fsc.GetFPR8Module(fsc, i)))
                            found = true;
                        break;

                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPR8A:
                        if (Object.ReferenceEquals(module, fsc.GetFPR8AModule(fsc, i)))
                            found = true;
                        break;

                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPA128M:
                        if (Object.ReferenceEquals(module, fsc.GetFPA128MModule(fsc, i)))
                            found = true;
                        break;

                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FPRHF1:
                        if (Object.ReferenceEquals(module, fsc.GetFPRHF1Module(fsc, i)))
                            found = true;
                        break;

                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FTT2:
                        if (Object.ReferenceEquals(module, fsc.GetFTT2Module(fsc, i)))
                            found = true;
                        break;

                    // The FSC matches only itself, whatever the value of i.
                    case WivF1.WF1_MODULE_TYPE.WF1_MODULE_FSC:
                        if (Object.ReferenceEquals(module, fsc))
                            found = true;
                        break;

                    // A module type with no case here never matches, so the constructor throws for
                    // it.
                    default:
                        break;
                }

                if (found)
                    break;
            }

            // A module that is not found aborts construction with a plain Exception, and the
            // provider does not catch it.
            if (!found)
                throw new Exception(String.Format("Module {0} has not been found on the {1}", module.ToString(),fsc.ToString()));


            m_name = String.Format("{0}#{1}",module.ModuleType.ToString().Substring(module.ModuleType.ToString().LastIndexOf('_') + 1), i+1);
            m_number_of_inputs = module.GetNumberOfDigitalInputs();
        }
        #region IivF1PhysicalSignalModule

        /// <summary>
        /// Returns the name of the module
        /// </summary>
        /// <returns>Name of the module</returns>
        public string GetModuleName()
        {
            return m_name;
        }

        /// <summary>
        ///  Returns the number of available digital inputs available in the module
        /// </summary>
        /// <returns>Number of digital inputs</returns>
        public int GetNumberOfDigitalInputs()
        {
            return m_number_of_inputs;
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;


using ivKernel;
using WivF1;
using mutKernel;
using ivF1Commands;

namespace ivF1
{
    /// <summary>
    /// Inspection Virsuoso F1 No board. This module is for simulating board HW.
    /// </summary>
    public class ivNoBoard : ivF1Module
    {
        #region Internal property overriders

        /// <summary>
        /// Base Node name
        /// </summary>
        protected override String NodeName
        {
            get { return "NoBoard"; }
        }

        /// <summary>
        /// List of allowed TX channel configurations.
        /// </summary>
        protected override List<WF1_MODULE_TYPE> AllowedTxModules
        {
            // An empty list is returned on every call, so no TX module type is allowed on this
            // simulated board.
            get
            {
                List<WF1_MODULE_TYPE> list = new List<WF1_MODULE_TYPE>();

                return list;
            }
        
        }
        #endregion
       
        #region Constructor(s)

        /// <summary>
        /// Constructor F1
        /// </summary>
        /// <param name="driver">Driver objct the module will be associated to</param>
        public ivNoBoard(ivF1Driver driver)
            : base(driver)
        {
            // The wrapped board is built from the driver's wrapped object before the configuration
            // is created, which relies on it.
            m_wrapper = new WivNoBoard(driver.Wrapper);
            CreateConfiguration();
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="right"></param>
        public ivNoBoard(ivNoBoard right)
            : base(right)
        {            
            // A new wrapped board is made for the copy, bound to the source's driver rather than
            // sharing the source's wrapped board.
            m_wrapper = new WivNoBoard(right.Driver.Wrapper);
            CreateConfiguration();
        }

        /// <summary>
        /// Constructor without Driver
        /// </summary>
        /// <param name="wrapper"></param>
        public ivNoBoard(WivNoBoard wrapper)
            : base(wrapper)
        {
        }
        #endregion

        #region Implimentation specific methods
        /// <summary>
        /// Wrapper Object
        /// </summary>
        public override WivF1Module Wrapper
        {
            set { base.Wrapper = value; }
        }
        #endregion

        #region Virtual methods override

        /// <summary>
        /// Create module configuration
        /// </summary>
        protected override void CreateConfiguration()
        {
            base.CreateConfiguration();
        }

        /// <summary>
        /// Get number of digital inputs  on the module.
        /// </summary>
        /// <returns>Number of digital inputs</returns>
        public override int GetNumberOfDigitalInputs()
        {
            // The simulated board reports no digital inputs.
            return 0;
        }


        #endregion
    }
}

using System;

namespace ivF1 {

    /// <summary>
    /// Transducer creation mode indication.
    /// </summary>
    [Flags]
    public enum CreateSettingMode {

        /// <summary>
        /// Transducer is only used for transmit operation.
        /// </summary>
        TX = 0x01,

        /// <summary>
        /// Transducer is only used for receive operation.
        /// </summary>
        RX = 0x02,

        /// <summary>
        /// Transducer is used for complete operation.
        /// </summary>
        TX_AND_RX = TX | RX
    }
}

namespace ivF1 {

    /// <summary>
    /// Column number type.
    /// </summary>
    public enum COLUMNTYPE {
        /// <summary>
        /// Identifies the number element column
        /// </summary>
        NUMBER = 0,
        /// <summary>
        /// Column of physica input of element
        /// </summary>
        PHYSICAL_INPUT,
        /// <summary>
        /// Transmission column element
        /// </summary>
        PROBE_TX,
        /// <summary>
        /// Column reception of the element
        /// </summary>
        PROBE_RX
    } // COLUMNTYPE

    /// <summary>
    /// Maps physical channel indices to hardware identity and lists the logical channel to timeslot
    /// associations.
    /// </summary>
    public interface IivF1LogicChannelProvider {

        /// <summary>
        /// Returns the MAC as a packed uint for the module that owns the given physical channel.
        /// </summary>
        uint GetMacOfPhysicalChannel(int channel);

        string GetModuleNameOfPhysicalChannel(int channel);

        System.Collections.Generic.IEnumerable<ivF1LogicChannelTimeslotAssociationTableItem> GetLogicalChannelList();

    } // IivF1LogicChannelProvider
} // namespace ivF1

/*
 * Column positions for the serial mode table, nested in ivF1GeneralControl.
 */
namespace ivF1 {
    public partial class ivF1GeneralControl
    {
    public enum SerialModeColumns
    {
        /// <summary>
        /// Values are implicit, running from 0 to 8 in declaration order, so reordering renumbers
        /// the columns.
        /// </summary>
        COL_INDEX,
        COL_LABEL,
        COL_TX,
        COL_RX,
        COL_SCAN,
        COL_ACQ,
        COL_AT,
        COL_RAW,
        COL_MONITOR
    }
}
}

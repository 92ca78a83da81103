/*
 * A parameterless acquisition-system control specialised for ivF1 through its generic base
 * control.
 */
namespace ivF1
{
    using System.Windows.Forms;
    using mutKernel;
    using ivKernel;
    using ivCommands;



    public class ivF1AcquisitionSystemControl : ivGUIKernel.ivAcquisitionSystemControl<ivF1>
    {
        #region Constructors

        public ivF1AcquisitionSystemControl()
        {
        }

        #endregion

    }


}

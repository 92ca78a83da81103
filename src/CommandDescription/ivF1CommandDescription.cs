/*
 * Describes one driver command by its id, as F1.DRVF1_COMMAND_T, and whether it is available, and
 * builds such descriptions from F1Information commands according to their data structure type.
 */
namespace ivF1.CommandDescription
{
    public class ivF1CommandDescription
    {
        #region Fields
        public F1.DRVF1_COMMAND_T CommandId;

        public bool IsAvailable;
        #endregion

        #region Constructors
        public ivF1CommandDescription(int commandId, bool isAvailable)
        {
            // If the id conversion or assignment throws, the description is still created but
            // marked unavailable, with CommandId left at its default.
            try
            {
                CommandId = (F1.DRVF1_COMMAND_T) commandId;
                IsAvailable = isAvailable;
            }
            catch
            {
                IsAvailable = false;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Uses none of this instance's fields; only commands whose structure is CarteFunctyionVoid
        /// or CarteVoid get a description, built from command.Id and command.IsValid, so a
        /// CarteBool command returns null and a type not listed here throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ivF1CommandDescription GetCommandDescription(F1Information.Command command)
        {
            // A null command or DataStructure throws here before any case is checked.
            switch (command.DataStructure.Type)
            {
                case F1Information.DataStructureType.CarteFunctyionVoid:
                case F1Information.DataStructureType.CarteVoid:
                    return new ivF1CommandDescription(command.Id, command.IsValid);

                case F1Information.DataStructureType.CarteUint:
                case F1Information.DataStructureType.CarteBool:
                case F1Information.DataStructureType.CarteDouble:
                case F1Information.DataStructureType.CarteFunctionSetParam:
                case F1Information.DataStructureType.CarteDoubleParameter:
                case F1Information.DataStructureType.CarteDoubleParameterDouble:
                case F1Information.DataStructureType.CarteGetParameterStatus:
                case F1Information.DataStructureType.CarteGetParamResultUint:
                case F1Information.DataStructureType.CarteGetParamResultDouble:
                case F1Information.DataStructureType.CarteSetParamUint:
                case F1Information.DataStructureType.CarteSetParamDoble:
                case F1Information.DataStructureType.DataStructureDefinedFunction:
                case F1Information.DataStructureType.DataStructINDZACYXSRS:
                    return null;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
        #endregion
    }
}

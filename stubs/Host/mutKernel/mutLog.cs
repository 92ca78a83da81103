// Stand-in for the host application's framework (mutKernel): the application log.
namespace mutKernel
{
    /// <summary>The application log: writes the messages to the trace listeners.</summary>
    public static class mutLog
    {
        public static void Add(MessageTypes type, string message, CategoryTypes category)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0} [{1}] {2}", type, category, message));
        }

        public enum MessageTypes
        {
            INFORMATION = 0,
            Information = INFORMATION,
            MSG_INFO = INFORMATION,
            msg_inf = INFORMATION,
            Status = INFORMATION,
            WARNING = 1,
            Warning = WARNING,
            ERROR = 2,
            Error = ERROR,
            MSG_ERROR = ERROR,
            msg_err = ERROR,
            IV_Error = ERROR,
            eError = ERROR,
            Exception = ERROR,
            Debug = 3,
            Verbose = Debug,
        }

        public enum CategoryTypes
        {
            NotAssigned = 0,
            GENERAL = NotAssigned,
            Informative = NotAssigned,
            SYSTEM = NotAssigned,
            Library = NotAssigned,
            HARDWARE = 1,
            I_HARDWARE = HARDWARE,
            CAT_F1HW = HARDWARE,
            Equipment = HARDWARE,
            FPR8S = HARDWARE,
            PRODUCTS = HARDWARE,
            Program = HARDWARE,
            DRIVER_API_HIGHLEVEL = 2,
            Communications = DRIVER_API_HIGHLEVEL,
            FILE = 3,
            XML = FILE,
            SERIALIZATION = FILE,
            ACQUISITION = 4,
            Acquisition = ACQUISITION,
            UT = ACQUISITION,
            eIvF1Calibration = ACQUISITION,
            USER_REACTION = 5,
            EXCEPTION = 6,
            ENVIRONMENTAL_ERROR = 7,
            Debug = 8,
        }
    }
}

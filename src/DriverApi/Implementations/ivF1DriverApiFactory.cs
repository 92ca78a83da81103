using System;
using F1;
using System.Runtime.InteropServices;


namespace ivF1.DriverApi.Implementations
{
    /// <summary>
    /// Diese Klasse wird genutzt, um eine Instanz der Klasse ivF1DriverApi oder ivF1DriverApiSimulation über die 
    /// GetDriverApi-Methode zu erfahren.
    /// </summary>
    public class ivF1DriverApiFactory
    {
        /// <summary>
        /// Konfiguration, um einstellen zu können, ob die Simulation verwendet werden soll oder nicht.
        /// </summary>
        public Configuration CurrentConfiguration;

        #region Singleton
        private static object m_syncRoot = new Object();
        /// <summary>
        /// Volatile so that a thread outside the lock does not read a stale null or a
        /// half-published reference.
        /// </summary>
        private static volatile ivF1DriverApiFactory m_instance = null;

        /// <summary>Konstruktor</summary>
        private ivF1DriverApiFactory()
        {
        }

        /// <summary>
        /// Diese Funktion macht aus dieser Klasse eine Singleton-Klasse, d.h., es wird nur eine Instanz verwendet. Gebraucht wird
        /// dementsprechend Singleton.Instance.
        /// </summary>
        public static ivF1DriverApiFactory Instance
        {
            get
            {
                if (m_instance == null)
                {
                    // Double-checked locking: the first null test avoids taking the lock on every
                    // call, and the second stops two threads that both saw null from creating two
                    // factories.
                    lock (m_syncRoot)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new ivF1DriverApiFactory();
                            // The default configuration uses the real driver, because Simulation
                            // is false and no custom driver is set.
                            m_instance.CurrentConfiguration = Configuration.Default;
                        }
                    }
                }

                return m_instance;
            }
        }
        #endregion

        /// <summary>Gibt die aktuell zu verwendende DriverAPI zurück</summary>
        public Interfaces.IivF1DriverApi GetDriverApi()
        {
            // A custom driver always wins, even when Simulation is also set; the simulation is
            // only returned when no custom driver is configured.
            if (CurrentConfiguration.CustomDriverApi != null)
            {
                return CurrentConfiguration.CustomDriverApi;
            }

            // Only reached when CustomDriverApi is null.
            if (CurrentConfiguration.Simulation)
            {
                return ivF1DriverApiSimulation.Instance;
            }

            // Fallback when neither a custom driver nor simulation is configured; this is the path
            // that loads the native library.
            return ivF1DriverApi.Instance;
        }

        /// <summary>Config-Klasse der Factory mit der die updateable Eigenschaften dieser Factory gesetzt werden können</summary>
        public class Configuration
        {
            /// <summary>Eine benutzerdefininierte DriverApi die alternativ zur Standard-DriverApi verwendet werden soll</summary>
            public Interfaces.IivF1DriverApi CustomDriverApi { get; set; }

            /// <summary>Ob diese Factory anstatt der realen Driver-API die simulierte zur Verfügung stellen soll</summary>
            public bool Simulation { get; set; }

            /// <summary>Gibt eine Konfiguration mit default-Werten zurück.</summary>
            public static Configuration Default
            {
                get
                {
                    // Each call builds a new object, so changing one default configuration never
                    // changes another or the one already held by the factory.
                    return new Configuration()
                    {
                        Simulation = false,
                        CustomDriverApi = null
                    };
                }
            }
        }
    }

    /// <summary>
    /// Simulierte Implementierung der DriverAPI Kommunikationsschnistelle, die keine Befehle an die Hardware sendet.
    /// </summary>
    public class ivF1DriverApiSimulation : Interfaces.IivF1DriverApi
    {
        #region Singleton
        private static object m_syncRoot = new Object();
        private static volatile ivF1DriverApiSimulation m_instance = null;

        private ivF1DriverApiSimulation()
        {
        }

        /// <summary>
        /// Diese Funktion macht aus dieser Klasse eine Singleton-Klasse, d.h., es wird nur eine Instanz verwendet. Gebraucht wird
        /// dementsprechend Singleton.Instance.
        /// </summary>
        public static ivF1DriverApiSimulation Instance
        {
            get
            {
                if (m_instance == null)
                {
                    // Same double-checked locking as in the factory, so only one simulation
                    // instance is ever created.
                    lock (m_syncRoot)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new ivF1DriverApiSimulation();
                        }
                    }
                }

                return m_instance;
            }
        }
        #endregion

        #region SendCommand
        /// <summary>
        /// The ref value is left untouched, so a read in simulation returns whatever the caller
        /// passed in, together with DRVF1_ERROR_OK.
        /// </summary>
        public DRVF1_ERROR_T SendBoolCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref bool dataStructure, uint timeout = 5000u)
        {
            return DRVF1_ERROR_T.DRVF1_ERROR_OK;
        }

        public DRVF1_ERROR_T SendStringCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, string dataStructure, uint timeout = 5000u)
        {
            return DRVF1_ERROR_T.DRVF1_ERROR_OK;
        }

        public DRVF1_ERROR_T SendVoidCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, uint timeout = 5000u)
        {
            return DRVF1_ERROR_T.DRVF1_ERROR_OK;
        }

        public DRVF1_ERROR_T SendByteCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref byte dataStructure, uint timeout = 5000u)
        {
            return DRVF1_ERROR_T.DRVF1_ERROR_OK;
        }

        public DRVF1_ERROR_T SendSByteCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref sbyte dataStructure, uint timeout = 5000u)
        {
            return DRVF1_ERROR_T.DRVF1_ERROR_OK;
        }

        public DRVF1_ERROR_T SendUInt16Command(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref ushort dataStructure, uint timeout = 5000u)
        {
            return DRVF1_ERROR_T.DRVF1_ERROR_OK;
        }

        public DRVF1_ERROR_T SendInt16Command(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref Int16 dataStructure, uint timeout = 5000u)
        {
            return DRVF1_ERROR_T.DRVF1_ERROR_OK;
        }

        public DRVF1_ERROR_T SendUInt32Command(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref uint dataStructure, uint timeout = 5000u)
        {
            return DRVF1_ERROR_T.DRVF1_ERROR_OK;
        }

        public DRVF1_ERROR_T SendInt32Command(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref Int32 dataStructure, uint timeout = 5000u)
        {
            return DRVF1_ERROR_T.DRVF1_ERROR_OK;
        }

        /// <summary>
        /// Neither structObject nor length is inspected, so unlike the real driver a null object
        /// does not throw here.
        /// </summary>
        public DRVF1_ERROR_T SendStructCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, uint length, object structObject, uint timeout = 5000u)
        {
            return DRVF1_ERROR_T.DRVF1_ERROR_OK;
        }
        #endregion
    }

    /// <summary>
    /// Basisklasse für Areas, die programmierbar sind. Stellt eine Funktion zum Programmieren der Area bereit.
    /// </summary>
    public abstract class ivF1HighLevelProgrammable
    {
        /// <summary>Die im System verwendete DriverApi</summary>
        protected readonly Interfaces.IivF1DriverApi m_driver_api;

        /// <summary>Konstruktor.</summary>
        protected ivF1HighLevelProgrammable()
        {
            // The driver is fetched once per instance, so later changes to the factory
            // configuration only affect modules created after the change.
            m_driver_api = ivF1DriverApiFactory.Instance.GetDriverApi();
        }

        /// <summary>
        /// Diese Methode dient dazu, dass die HAL die HighLevel-Konfigurationen der einzelnen Module in der Hardware speichern kann.
        /// </summary>
        /// <returns>Gibt "true" zurück, wenn die High-Level Programmierung erfolgreich war, ansonsten "false".</returns>
        public virtual bool ProgramHighLevel()
        {
            return true;
        }
    }

    /// <summary>
    /// Implementierung der DriverAPI Kommunikationsschnistelle, um Befehle an die Hardware zu senden.
    /// </summary>
    public sealed class ivF1DriverApi : Interfaces.IivF1DriverApi
    {
        #region Singleton
        private static object m_syncRoot = new Object();
        private static volatile ivF1DriverApi m_instance = null;

        /// <summary>
        /// The library is loaded on the first call of any import. If it cannot be found, a
        /// DllNotFoundException is thrown then, not when the singleton is created.
        /// </summary>
        [DllImport("WivF1.dll")]
        private static extern uint W_DrvF1_BoolCommand(uint access, uint commandId,
            uint providerId, uint index, ref bool dataStructure, uint timeout);

        [DllImport("WivF1.dll")]
        private static extern uint W_DrvF1_StringCommand(uint access, uint commandId,
            uint providerId, uint index, string dataStructure, uint timeout);

        [DllImport("WivF1.dll")]
        private static extern uint W_DrvF1_VoidCommand(uint access, uint commandId,
            uint providerId, uint index, uint timeout);

        [DllImport("WivF1.dll")]
        private static extern uint W_DrvF1_ByteCommand(uint access, uint commandId,
            uint providerId, uint index, ref byte dataStructure, uint timeout);

        [DllImport("WivF1.dll")]
        private static extern uint W_DrvF1_SByteCommand(uint access, uint commandId,
            uint providerId, uint index, ref sbyte dataStructure, uint timeout);

        [DllImport("WivF1.dll")]
        private static extern uint W_DrvF1_UInt16Command(uint access, uint commandId,
            uint providerId, uint index, ref ushort dataStructure, uint timeout);

        [DllImport("WivF1.dll")]
        private static extern uint W_DrvF1_Int16Command(uint access, uint commandId,
            uint providerId, uint index, ref short dataStructure, uint timeout);

        [DllImport("WivF1.dll")]
        private static extern uint W_DrvF1_UInt32Command(uint access, uint commandId,
            uint providerId, uint index, ref uint dataStructure, uint timeout);

        [DllImport("WivF1.dll")]
        private static extern uint W_DrvF1_Int32Command(uint access, uint commandId,
            uint providerId, uint index, ref int dataStructure, uint timeout);

        [DllImport("WivF1.dll")]
        private static extern uint W_DrvF1_StructCommand(uint access, uint commandId,
            uint providerId, uint index, uint length, IntPtr dataStructure, uint timeout);
        
        private ivF1DriverApi()
        {
        }

        /// <summary>
        /// Diese Funktion macht aus dieser Klasse eine Singleton-Klasse, d.h., es wird nur eine Instanz verwendet. Gebraucht wird
        /// dementsprechend Singleton.Instance.
        /// </summary>
        public static ivF1DriverApi Instance
        {
            get
            {
                if (m_instance == null)
                {
                    // Same double-checked locking as in the factory; only one driver wrapper
                    // exists per process.
                    lock (m_syncRoot)
                    {
                        if (m_instance == null)
                        {
                            m_instance = new ivF1DriverApi();
                        }
                    }
                }

                return m_instance;
            }
        }
        #endregion

        #region SendCommand
        public DRVF1_ERROR_T SendBoolCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref bool dataStructure, uint timeout = 5000u)
        {
            // Native codes that are not defined in DRVF1_ERROR_T still cast without an exception
            // and arrive as unnamed enum values.
            return (DRVF1_ERROR_T)W_DrvF1_BoolCommand((uint)access, (uint)commandId, providerId, index, ref dataStructure, timeout);
        }

        public DRVF1_ERROR_T SendStringCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, string dataStructure, uint timeout = 5000u)
        {
            // The string is passed only into the native call; nothing can come back through it.
            return (DRVF1_ERROR_T)W_DrvF1_StringCommand((uint)access, (uint)commandId, providerId, index, dataStructure, timeout);
        }

        public DRVF1_ERROR_T SendVoidCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, uint timeout = 5000u)
        {
            // Commands without data pass only the access mode, identifiers and timeout.
            return (DRVF1_ERROR_T)W_DrvF1_VoidCommand((uint)access, (uint)commandId, providerId, index, timeout);
        }
        
        public DRVF1_ERROR_T SendByteCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref byte dataStructure, uint timeout = 5000u)
        {
            return (DRVF1_ERROR_T)W_DrvF1_ByteCommand((uint)access, (uint)commandId, providerId, index, ref dataStructure, timeout);
        }

        public DRVF1_ERROR_T SendSByteCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref sbyte dataStructure, uint timeout = 5000u)
        {
            return (DRVF1_ERROR_T)W_DrvF1_SByteCommand((uint)access, (uint)commandId, providerId, index, ref dataStructure, timeout);
        }

        public DRVF1_ERROR_T SendUInt16Command(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref ushort dataStructure, uint timeout = 5000u)
        {
            return (DRVF1_ERROR_T)W_DrvF1_UInt16Command((uint)access, (uint)commandId, providerId, index, ref dataStructure, timeout);
        }

        public DRVF1_ERROR_T SendInt16Command(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref Int16 dataStructure, uint timeout = 5000u)
        {
            return (DRVF1_ERROR_T)W_DrvF1_Int16Command((uint)access, (uint)commandId, providerId, index, ref dataStructure, timeout);
        }

        public DRVF1_ERROR_T SendUInt32Command(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref uint dataStructure, uint timeout = 5000u)
        {
            return (DRVF1_ERROR_T)W_DrvF1_UInt32Command((uint)access, (uint)commandId, providerId, index, ref dataStructure, timeout);
        }

        public DRVF1_ERROR_T SendInt32Command(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, ref Int32 dataStructure, uint timeout = 5000u)
        {
            return (DRVF1_ERROR_T)W_DrvF1_Int32Command((uint)access, (uint)commandId, providerId, index, ref dataStructure, timeout);
        }

        public DRVF1_ERROR_T SendStructCommand(DRVF1_COMMAND_ACCESS_T access, DRVF1_COMMAND_T commandId, uint providerId, uint index, uint length, object structObject, uint timeout = 5000u)
        {
            // Checked before any unmanaged allocation, so a null argument leaves nothing to free.
            if (structObject == null)
            {
                throw new ArgumentNullException("structObject");
            }

            // The marshalled size is taken from the object itself, and this size is what goes to
            // the driver as the length. A byte array (the SNS data) has no marshallable layout, so
            // its bytes go as they are. Throws ArgumentException if any other object has no
            // marshallable layout.
            byte[] bytes = structObject as byte[];
            int size = bytes != null ? bytes.Length : Marshal.SizeOf(structObject);
            byte[] arr = new byte[size];

            // Unmanaged memory is needed because the native function receives a raw pointer. It
            // must be released with FreeHGlobal after the call.
            IntPtr ptr = Marshal.AllocHGlobal(size);
            // The last argument is false because freshly allocated memory holds no earlier
            // structure whose fields would need releasing.
            if (bytes != null)
                Marshal.Copy(bytes, 0, ptr, size);
            else
                Marshal.StructureToPtr(structObject, ptr, false);
            Marshal.Copy(ptr, arr, 0, size);

            DRVF1_ERROR_T error = (DRVF1_ERROR_T)W_DrvF1_StructCommand((uint)access, (uint)commandId, providerId, 
                index, (uint)size, ptr, timeout);
            // On a read, copy what the driver wrote back into the caller's object; boxed value
            // types cannot be updated in place and are left as they are.
            if (access == DRVF1_COMMAND_ACCESS_T.DRVF1_COMMAND_ACCESS_R)
            {
                if (bytes != null)
                    Marshal.Copy(ptr, bytes, 0, size);
                else if (!structObject.GetType().IsValueType)
                    Marshal.PtrToStructure(ptr, structObject);
            }
            // Freed only after the native call returns, so the driver never reads released memory.
            Marshal.FreeHGlobal(ptr);

            return error;
        }
        #endregion
    }
}

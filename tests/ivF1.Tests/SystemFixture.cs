using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ivKernel;
using mutKernel;

namespace ivF1.Tests
{
    /// <summary>Builds the plug-in as the example host does: a simulated F1, its acquisition manager, connected.</summary>
    static class SystemFixture
    {
        /// <summary>A simulated F1 with its acquisition manager and the world-coordinates provider given (none by default), connected.</summary>
        public static ivF1 Connected(mutWorldCoordinatesProvider worldCoordinatesProvider = null)
        {
            ivF1 system = new ivF1(1, worldCoordinatesProvider);
            system.AcquisitionManager = new ivAcquisitionManager(system);
            system.Connect();
            system.PhysicalConnected();
            return system;
        }

        /// <summary>
        /// As <see cref="Connected"/>, with the temporary folder as data path and a by-plane
        /// inspection plan, both set before the connect.
        /// </summary>
        public static ivF1 ConnectedWithByPlanePlanning(mutWorldCoordinatesProvider worldCoordinatesProvider)
        {
            ivF1 system = new ivF1(1, worldCoordinatesProvider);
            system.AcquisitionManager = new ivAcquisitionManager(system);
            system.AcquisitionManager.Planning.DirectoryPaths.DataPath = System.IO.Path.GetTempPath();
            system.AcquisitionManager.Planning.InspectionPlanning.Type = mutInspectionPlanning.InspectionPlanningType.BY_PLANE;
            system.Connect();
            system.PhysicalConnected();
            return system;
        }

        /// <summary>
        /// The SettingsUp file in the host's installation folder of the driver (Equipments, beside the running program),
        /// the folder made where it is missing.
        /// </summary>
        public static string SettingsUpFile()
        {
            string folder = System.IO.Path.Combine(Application.StartupPath, "Equipments");
            System.IO.Directory.CreateDirectory(folder);
            return System.IO.Path.Combine(folder, "SettingsUp.setting");
        }

        /// <summary>Sends one text command, as the host's console does, and gives the reply.</summary>
        public static string Command(ivF1 system, params string[] words)
        {
            return system.GetLogicCommandServer().ProcessCommand(new[] { "CMD_F1" }.Concat(words).ToArray());
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>Shows the licensed General panel of the system in a form.</summary>
        public static ivF1GeneralControl ShowGeneralPanel(ivF1 system, Form form)
        {
            ivF1GeneralControl panel = new ivF1GeneralControl();
            panel.ElectronicSystem = system;
            form.Controls.Add(panel);
            form.Show();
            return panel;
        }

        /// <summary>Reads a field of the object, public or not, declared by its type or by one of its base types.</summary>
        public static object Get(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Calls an instance method of the object, public or not.</summary>
        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }
    }

    /// <summary>Reaches what the plug-in keeps internal: its wrapper, its command processor and its channel table.</summary>
    static class WrapperFixture
    {
        public static WivF1.WivF1 Wrapper(ivF1 system)
        {
            return (WivF1.WivF1)typeof(ivF1).GetField("m_wrapper", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
        }

        public static CommandServer.ivF1CommandProcessor Commands(ivF1 system)
        {
            object server = system.GetLogicCommandServer();
            return (CommandServer.ivF1CommandProcessor)server.GetType().GetField("CommandProcessor").GetValue(server);
        }

        /// <summary>The channel table the General commands edit (the plug-in's internal "Channels" field).</summary>
        public static List<ivF1ChannelTable> Channels(ivF1 system)
        {
            return (List<ivF1ChannelTable>)typeof(ivF1).GetField("Channels", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
        }

        /// <summary>Connected system with one A-scan channel per FTT2 receiver (table keys 16, 17), programmed.</summary>
        public static ivF1 WithTwoFTT2Channels()
        {
            ivF1 system = SystemFixture.Connected();
            CommandServer.ivF1CommandProcessor commands = Commands(system);
            commands.AddChannel(16, 16, "");
            commands.AddChannel(17, 17, "");
            foreach (ivF1ChannelTable channel in Channels(system))
                channel.ACQAscan = true;
            commands.ProgramChannels();
            return system;
        }

        public static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(10);
            return condition();
        }
    }
}

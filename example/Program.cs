// The start: a short example host. It does the host application's part and no more: creates the F1 plug-in on a
// simulated F1, hands it the host objects it needs, builds the Reduced panel set (no licence is held), connects, shows
// the panels as tabs of one window, and passes each line typed on the console to the plug-in's command server,
// printing the reply.
using System;
using System.Threading;
using System.Windows.Forms;
using ivKernel;

namespace ivF1Example
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            ivF1.ivF1 system = new ivF1.ivF1(1, null);
            system.AcquisitionManager = new ivAcquisitionManager(system);
            system.AcquisitionManager.Planning.DirectoryPaths.DataPath = System.IO.Path.Combine(Application.StartupPath, "Data");
            system.CreateControlPanels(CONTROLS_PANELS_MODE.Reduced);
            system.Connect();
            system.PhysicalConnected();

            Form form = new Form { Text = system.Name, Width = 1200, Height = 800 };
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            foreach (UserControl panel in system.ControlPanelsVisuals)
            {
                TabPage page = new TabPage(((ivPanelControl)panel).Caption ?? panel.GetType().Name);
                panel.Dock = DockStyle.Fill;
                page.Controls.Add(panel);
                tabs.TabPages.Add(page);
            }
            form.Controls.Add(tabs);
            form.Shown += delegate { new Thread(() => ReadCommands(form, system)) { IsBackground = true }.Start(); };
            form.FormClosed += delegate
            {
                system.DestroyControlPanels();
                system.Disconnect();
                system.PhysicalDisconnected();
                system.Dispose();
            };
            Application.Run(form);
        }

        /// <summary>Each console line, split into words, goes to the command server on the window's thread.</summary>
        static void ReadCommands(Form form, ivF1.ivF1 system)
        {
            Console.WriteLine("Quarelor F1 (simulated): type commands such as CMD_F1 <id> <parameters>");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                string reply = (string)form.Invoke(new Func<string>(() => system.GetLogicCommandServer().ProcessCommand(words)));
                Console.WriteLine(reply);
            }
        }
    }
}

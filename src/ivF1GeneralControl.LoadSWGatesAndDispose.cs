/*
 * Loads software fault gates from an XML file the user picks into the firmware project of the
 * active physical channel. It then passes the change on to the electronic system and the
 * reconstructer manager, and refreshes the gate grids. The load path runs in a fixed order: get
 * the active channel and focal law, read the XML, deserialize it into the project's meta channel,
 * notify listeners, rebuild the reconstructers, refill the grids, then confirm to the user.
 * Dispose releases the designer components, then each board's set of sub-controls, clears their
 * fields, and calls the base class last.
 */
using System;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;
using C1.Win.C1TrueDBGrid;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

using ivKernel;
using ivF1Commands;
using ivCommands;
using ivGUIKernel;
using ivF1;

using mutKernel;
using mutGUIKernel;
using mutApplication;
using WutKernel;

namespace ivF1
{
        public partial class ivF1GeneralControl : ivF1AcquisitionSystemControl, ivPanelControl, IivF1LogicChannelProvider
	{
		/// <summary>
		/// Se ejecuta al pulsar el botón de crear puertas de fallos para visualizar los backtracks
		/// </summary>
		private void buttonLoadSwGates_Click(object sender, EventArgs e)
		{
			// A value of -1 means no physical channel is selected, so there is nowhere to load
			// gates into and the click is ignored.
			if (m_electronic_system.ActivePhysicalChannel == -1)
				return;

			// The active index is used directly into PhysicalChannels, and the entry is cast to
			// the F1-specific channel type to reach its active focal law.
			ivF1PhysicalChannel physical_channel = (ivF1PhysicalChannel)m_electronic_system.PhysicalChannels[m_electronic_system.ActivePhysicalChannel];
			ivF1FocalLaw focal_law = physical_channel.ActiveFocalLaw;

			// Gates are stored in the focal law's firmware project, so without a project the click
			// does nothing and shows no message.
			if (focal_law.ProjectFW != null)
			{
				// Filter, extension and file name are reset on every click so that a previous
				// selection does not carry over into this one.
				OpenFileDialog.Filter = "xml files (*.xml)|*.xml";
		       	OpenFileDialog.DefaultExt = "xml";
		        OpenFileDialog.FileName = "";
		                
		        if (OpenFileDialog.ShowDialog() == DialogResult.OK)
				{
					// Recuperamos el canal del proyecto de FW (mutChannel)
                    mutChannel meta_channel = ((mutProject)focal_law.ProjectFW).MetaChannel.Channels((int)physical_channel.ID);

                    // Deserializamos las puertas de fallos desde xml
                    XmlDocument xmlDoc = new XmlDocument();
                    // Any exception while reading the file, such as a missing file or malformed
                    // XML, shows the fail message and returns before the meta channel is touched.
                    try
                    {
                        xmlDoc.Load(OpenFileDialog.FileName);
                    }
                    catch (Exception)
                    {
                        CustomControls.MessageForm.ShowMessageForm(TopLevelControl, Properties.Resources.ivF1GeneralControlLoadSWGatesFailMessage, "", CustomControls.MessageForm.MessageFormButtons.OK);
                        return;
                    }

                    // Only mutXMLFileException is caught here. Any other exception from
                    // deserialization leaves this handler uncaught.
                    try
                    {
                        meta_channel.DeSerializeSWGates(xmlDoc);
                    }
                    catch (mutXMLFileException)
                    {
						CustomControls.MessageForm.ShowMessageForm(TopLevelControl, Properties.Resources.ivF1GeneralControlLoadSWGatesFailMessage, "", CustomControls.MessageForm.MessageFormButtons.OK);
						
						return;                        
                    }

					// Notificamos el cambio a los conectores
					m_electronic_system.OnSWGatesGridChange();

                    // Actualizamos el gestor de reconstructores y backtrackers con los cambios en las puertas de fallos
                    ((mutProject)focal_law.ProjectFW).ReconstructerManager.SetMetaChannel(((mutProject)focal_law.ProjectFW).MetaChannel);

                    // This runs after SetMetaChannel, so listeners are notified only once the
                    // reconstructer manager holds the meta channel with the new gates. It reports
                    // the change as a firmware modification for the channel's active shot.
                    m_electronic_system.OnActivePhysicalChannelPropertiesChanged(physical_channel,
                        ivPhysicalChannel.Changes.FWModifications,
                        physical_channel.ActiveShot);

					// Visualizar los datos de puertas de fallos en los grids
					FillSWGates(physical_channel);

					// Visualizar los datos de filtrado backwall de puertas de fallos en el grid
					FillSWGatesBackWallFilteringParameters(physical_channel);

					// Cargando las puertas nos aseguramos que se crean los backtrackers y reconstructores
					CustomControls.MessageForm.ShowMessageForm(TopLevelControl, Properties.Resources.ivF1GeneralControlLoadSWGatesSuccessMessage, "", CustomControls.MessageForm.MessageFormButtons.OK);
				}
			}
		}

		private void OnDebugButtonClick(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Simulates a job of 21 steps against a progress manager. The messages number the steps 1
		/// to 21, and the reported percentage is i*5, so it goes from 0 at the first step to 100 at
		/// the last (i=20).
		/// </summary>
		public bool Metodo(CustomControls.IProgressManager manager)
		{
			for (int i = 0; i <= 20; i++)
			{
				manager.SetMessage("Voy por el paquete " + (i + 1));
				// Each step sleeps for a random time from 0 to 3999 ms, because the upper bound of
				// Next is exclusive.
				System.Threading.Thread.Sleep(new Random().Next(0, 4000));
				manager.SetPercentageCompleted(i * 5);

				// The closing message replaces the "step 21" message within the same last
				// iteration.
				if (i == 20)
					manager.SetMessage("¡¡Hemos terminado!!");

				// A cancel request is checked after each step's progress update and passed on to
				// CancelOperation.
				if (manager.IsCancelRequested)
					manager.CancelOperation();
               
			}

			// The result is true on every path, including after a cancel request.
			return true;
		}

		/// <summary> 
		///Limpiar los recursos que se estén usando.
		/// </summary>
		/// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit dispose, not when called with
			// disposing false.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			//FPR8
			if (IsDisposed == false)
			{
				// Each board family has its own set of sub-controls, and the sets differ: FPA128M
				// adds a scan manager, and FPRHF1 has no DAC or IIR filter control. Adding a
				// control to a family means adding it both here and in the null block below.
				m_fpr8_pulser_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpr8_receiver_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpr8_ad_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpr8_gates_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpr8_dac_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpr8_raw_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpr8_iterative_filters_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpr8_iir_filters_ctrl.Dispose();
			}

			//FPR8A
			if (IsDisposed == false)
			{
				m_fpr8A_pulser_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpr8A_receiver_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpr8A_ad_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpr8A_gates_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpr8A_dac_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpr8A_raw_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpr8A_iterative_filters_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpr8A_iir_filters_ctrl.Dispose();
			}

			//FTT2
			if (IsDisposed == false)
			{
				m_ftt2_pulser_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_ftt2_receiver_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_ftt2_ad_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_ftt2_gates_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_ftt2_dac_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_ftt2_raw_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_ftt2_iterative_filters_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_ftt2_iir_filters_ctrl.Dispose();
			}

			//FPA128M
			if (IsDisposed == false)
			{
				m_fpa128m_pulser_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpa128m_receiver_ctrl.Dispose();
			}
			            
			if (IsDisposed == false)
			{
				m_fpa128m_ad_ctrl.Dispose();
			}
           
			if (IsDisposed == false)
			{
				m_fpa128m_gates_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpa128m_dac_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpa128m_raw_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpa128m_iterative_filters_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpa128m_iir_filters_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fpa128m_scan_manager_ctrl.Dispose();
			}

			//FPRHF1
			if (IsDisposed == false)
			{
				m_fprhf1_pulser_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fprhf1_receiver_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fprhf1_ad_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fprhf1_gates_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fprhf1_raw_ctrl.Dispose();
			}

			if (IsDisposed == false)
			{
				m_fprhf1_iterative_filters_ctrl.Dispose();
			}
			

			//Null asignation
			//FPR8
			m_fpr8_pulser_ctrl = null;
			// All sub-control fields are cleared after disposal, in the same family order as
			// above, so the control no longer keeps references to them.
			m_fpr8_receiver_ctrl = null;
			m_fpr8_ad_ctrl = null;
			m_fpr8_gates_ctrl = null;
			m_fpr8_dac_ctrl = null;
			m_fpr8_raw_ctrl = null;
			m_fpr8_iterative_filters_ctrl = null;
			m_fpr8_iir_filters_ctrl = null;

			//FPR8A
			m_fpr8A_pulser_ctrl = null;
			m_fpr8A_receiver_ctrl = null;
			m_fpr8A_ad_ctrl = null;
			m_fpr8A_gates_ctrl = null;
			m_fpr8A_dac_ctrl = null;
			m_fpr8A_raw_ctrl = null;
			m_fpr8A_iterative_filters_ctrl = null;
			m_fpr8A_iir_filters_ctrl = null;

			//FTT2
			m_ftt2_pulser_ctrl = null;
			m_ftt2_receiver_ctrl = null;
			m_ftt2_ad_ctrl = null;
			m_ftt2_gates_ctrl = null;
			m_ftt2_dac_ctrl = null;
			m_ftt2_raw_ctrl = null;
			m_ftt2_iterative_filters_ctrl = null;
			m_ftt2_iir_filters_ctrl = null;

			//FPA128M
			m_fpa128m_pulser_ctrl = null;
			m_fpa128m_receiver_ctrl = null;
			m_fpa128m_ad_ctrl = null;
			m_fpa128m_gates_ctrl = null;
			m_fpa128m_dac_ctrl = null;
			m_fpa128m_raw_ctrl = null;
			m_fpa128m_iterative_filters_ctrl = null;
			m_fpa128m_iir_filters_ctrl = null;
			m_fpa128m_scan_manager_ctrl = null;

			//FPRHF1
			m_fprhf1_pulser_ctrl = null;
			m_fprhf1_receiver_ctrl = null;
			m_fprhf1_ad_ctrl = null;
			m_fprhf1_gates_ctrl = null;
			m_fprhf1_raw_ctrl = null;
			m_fprhf1_iterative_filters_ctrl = null;
			
			// The base control is disposed last, after every sub-control owned by this panel has
			// been released.
			base.Dispose(disposing);
		}
	}
}

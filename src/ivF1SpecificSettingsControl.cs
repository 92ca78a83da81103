/*
 * Shows an ivF1 system's SpecificF1Settings object in a property grid and lets the user reset it
 * to defaults. The ElectronicSystem setter subscribes to SpecificF1SettingsChanged and binds the
 * grid. The handler rebinds the grid each time the event fires, and the button replaces the
 * settings with a freshly created default object.
 */
using System;
using System.Windows.Forms;

namespace ivF1
{
    public partial class ivF1SpecificSettingsControl : UserControl
    {
        ivF1 m_electronic_system;

        public ivF1 ElectronicSystem
        {
            get
            {
                return m_electronic_system;
            }
            set
            {
                // When the reference changes, the new system is subscribed before the old one is
                // unsubscribed; assigning the same instance again neither adds nor removes a
                // handler.
                if (!object.ReferenceEquals(value, m_electronic_system))
                {
                    if (value != null)
                    {
                        value.SpecificF1SettingsChanged += new EventHandler(OnValueSpecificF1SettingsChanged);
                    }

                    if (m_electronic_system != null)
                    {
                        m_electronic_system.SpecificF1SettingsChanged -= new EventHandler(OnValueSpecificF1SettingsChanged);
                    }
                }

                // A null value detaches the current system, so assigning it again subscribes
                // again; the grid contents are left unchanged.
                if (value != null)
                {
                    m_electronic_system = value;
                    propertyGrid1.SelectedObject = null;
                    if (m_electronic_system != null)
                    {
                        propertyGrid1.SelectedObject = m_electronic_system.SpecificF1Settings;
                    }
                }
                else
                {
                    m_electronic_system = null;
                }
            }
        }

        private void OnValueSpecificF1SettingsChanged(object sender, EventArgs e)
        {
            // Rebinds to the sender's current settings object, because that object can be
            // replaced, as defaultButton_Click does.
            propertyGrid1.SelectedObject = ((ivF1)sender).SpecificF1Settings;
        }

        public ivF1SpecificSettingsControl()
        {
            InitializeComponent();
        }

        private void defaultButton_Click(object sender, EventArgs e)
        {
            if (m_electronic_system != null)
            {
                // The grid shows the new object once SpecificF1SettingsChanged reaches
                // OnValueSpecificF1SettingsChanged.
                m_electronic_system.SpecificF1Settings = ivF1SpecificSettings.CreateDefault();
            }
        }
    }
}

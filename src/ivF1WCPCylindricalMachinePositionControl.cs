/*
 * A user control that shows a cylindrical position (rho, theta, zeta) in three read-only text
 * boxes. Callers set the positions and, optionally, the length and angular units, then call
 * UpdateData. Setting a property alone changes no text on screen. Rho and zeta use the length unit
 * and theta uses the angular unit; a null unit shows the raw number through ToString.
 */
using System.Windows;
using ivKernel;
using mutKernel;

namespace ivF1
{
  public partial class ivF1WCPCylindricalMachinePositionControl : System.Windows.Forms.UserControl
    {
    //Fields
    double m_rho_position;
    double m_theta_position;
    double m_zeta_position;

    /// <summary>
    /// Null means values are displayed unconverted.
    /// </summary>
    mutUnit m_length_unit = null;
    mutUnit m_angular_unit = null;

    ivF1 m_electronic_system;

    //Properties
    public double RhoPosition
      {
      get { return m_rho_position; }
      set { m_rho_position = value; }
      }
    public double ThetaPosition
        {
        get { return m_theta_position; }
        set { m_theta_position = value; }
        }
    public double ZetaPosition
        {
        get { return m_zeta_position; }
        set { m_zeta_position = value; }
        }

    public mutUnit LengthUnit
      {
      get { return m_length_unit; }
      set { m_length_unit = value; }
      }
    public mutUnit AngularUnit
      {
      get { return m_angular_unit; }
      set { m_angular_unit = value; }
      }

    /// <summary>
    /// Accepts any ivAcquisitionSystem, but anything other than ivF1 makes the cast throw
    /// InvalidCastException. Null clears the field.
    /// </summary>
    public ivAcquisitionSystem ElectronicSystem
      {
      get { return m_electronic_system; }
      set
        {
        if (value == null)
          {
          m_electronic_system = null;
          return;
          }

        //try cast to desired electronic system type
        m_electronic_system = (ivF1)value;
        }
      }

    //Constructor
    public ivF1WCPCylindricalMachinePositionControl()
      {
      InitializeComponent();

      m_rho_position = 0.0;
      m_theta_position = 0.0;
      m_zeta_position = 0.0;

      m_length_unit = null;
      m_angular_unit = null;

      // finish to do stuff after the compound component is launched
      RhoLabel.Text = mutKernel.mutInspectionPlanningCylindricalWCP.SCANIndexWCPCylindricalAxis.scan_cylindrical_wcp_axis_rho.ToString();
      // The labels take their text from the axis enum values' ToString, replacing the text set by
      // the designer.
      ThetaLabel.Text = mutKernel.mutInspectionPlanningCylindricalWCP.SCANIndexWCPCylindricalAxis.scan_cylindrical_wcp_axis_theta.ToString();
      ZetaLabel.Text = mutKernel.mutInspectionPlanningCylindricalWCP.SCANIndexWCPCylindricalAxis.scan_cylindrical_wcp_axis_zeta.ToString();
      }

    /// <summary>
    /// Converts each stored base value for display with its unit's FromBaseToString, or with plain
    /// ToString when that unit is null. Call it after changing any position or unit.
    /// </summary>
    public void UpdateData()
      {
      // Format data and display it
      RhoValueTextBox.Text = m_length_unit != null ? m_length_unit.FromBaseToString(m_rho_position, true) : m_rho_position.ToString();
      ThetaValueTextBox.Text = m_angular_unit != null ? m_angular_unit.FromBaseToString(m_theta_position, true) : m_theta_position.ToString();
      ZetaValueTextBox.Text = m_length_unit != null ? m_length_unit.FromBaseToString(m_zeta_position, true) : m_zeta_position.ToString();
      }

    }
  }

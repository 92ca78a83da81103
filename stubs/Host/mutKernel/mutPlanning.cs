// Stand-in for the host application's framework (mutKernel): machine, reference system and inspection planning.
using System;
using System.Collections.Generic;

namespace mutKernel
{
    public enum mutReferenceAxis
    {
        Disabled = -1,
    }

    public enum mutMachineAxisIdentifier
    {
        NONE = -1,
    }

    /// <summary>A machine axis read by an encoder; PulsesToUnits converts encoder pulses to the axis unit.</summary>
    public class mutMachineAxis
    {
        public mutMachineAxis() { Name = ""; PulsesToUnits = 1; ReferenceAxis = mutReferenceAxis.Disabled; }

        public string Name { get; set; }
        public int Encoder { get; set; }
        public double PulsesToUnits { get; set; }
        public uint TriggerGrid { get; set; }
        public mutReferenceAxis ReferenceAxis { get; set; }
    }

    public class mutMachine
    {
        private List<mutMachineAxis> m_axes = new List<mutMachineAxis>();

        public List<mutMachineAxis> Axes { get { return m_axes; } }
    }

    public class mutReferenceSystemAxis
    {
        public string Name { get; set; }
        public mutUnit Unit { get; set; }
    }

    /// <summary>The six axes (X, Y, Z, A, B, C) of the reference system, the first three in length units, the rest angular.</summary>
    public class mutReferenceSystem
    {
        private List<mutReferenceSystemAxis> m_axes = new List<mutReferenceSystemAxis>();

        public mutReferenceSystem() : this(new mutMeasureUnits()) { }

        public mutReferenceSystem(mutMeasureUnits units)
        {
            string[] names = { "X", "Y", "Z", "A", "B", "C" };
            for (int i = 0; i < names.Length; i++)
                m_axes.Add(new mutReferenceSystemAxis() { Name = names[i], Unit = units.GetDefault(i < 3 ? mutUnit.UnitsType.LENGTH : mutUnit.UnitsType.ANGULAR) });
        }

        public List<mutReferenceSystemAxis> Axes { get { return m_axes; } }
    }

    public class mutInspectionPlanning
    {
        public enum InspectionPlanningType
        {
            BY_PLANE,
            DE_DETAILS_SPECIFIED,
            ROTATION,
            ROTATION_IMAGE,
        }

        public mutInspectionPlanning() { DataFolder = ""; }

        public InspectionPlanningType Type { get; set; }
        public string DataFolder { get; set; }
        public virtual bool Grid { get { return false; } }
    }

    /// <summary>A planning on a grid of scan points: ScanNumber points from ScanMin to ScanMax every ScanRes.</summary>
    public class mutInspectionPlanningGrid : mutInspectionPlanning
    {
        public override bool Grid { get { return true; } }
        public mutMachineAxisIdentifier ScanRefAxis { get; set; }
        public mutMachineAxisIdentifier IndexRefAxis { get; set; }
        public double ScanMin { get; set; }
        public double ScanMax { get; set; }
        public double ScanRes { get; set; }
        public uint ScanNumber { get; set; }
    }

    public class mutInspectionPlanningCylindricalWCP : mutInspectionPlanning
    {
        public enum SCANIndexWCPCylindricalAxis
        {
            scan_cylindrical_wcp_axis_rho,
            scan_cylindrical_wcp_axis_theta,
            scan_cylindrical_wcp_axis_zeta,
        }
    }

    public class mutDirectoryPaths
    {
        public mutDirectoryPaths() { DataPath = ""; LogPath = ""; }

        public string DataPath { get; set; }
        public string LogPath { get; set; }
    }
}

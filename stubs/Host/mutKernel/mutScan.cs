// Stand-in for the host application's framework (mutKernel): UT scans, shots, paths, focal laws.
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace mutKernel
{
    public class mutFocalLaw
    {
        public MODE Mode { get; set; }

        public enum MODE
        {
            RX,
            TX,
        }
    }

    public class mutShot
    {
        public mutShot() { UTPath = new mutUTPath(); }
        public mutShot(mutMeasureUnits units) : this() { MeasureUnits = units; }

        public mutMeasureUnits MeasureUnits { get; set; }
        public mutFocalLaw FocalLawRX { get; set; }
        public mutFocalLaw FocalLawTX { get; set; }
        public mutUTPath UTPath { get; set; }
    }

    /// <summary>The shots of a physical channel's scan.</summary>
    public class mutUTScan
    {
        private List<mutShot> m_shots = new List<mutShot>();

        public List<mutShot> Shots { get { return m_shots; } }
        public Matrix3D ProbeToEntryPointTransformation { get; set; }
        public object Wrapper { get; set; }

        public mutShot Shot(int index) { return m_shots[index]; }
        public void AddShot(mutShot shot) { m_shots.Add(shot); }
        public void RemoveShot(int index) { m_shots.RemoveAt(index); }
        public void ShotClear() { m_shots.Clear(); }
        public void Dispose() { m_shots.Clear(); }
    }

    /// <summary>A node of the tree of sound paths of a shot.</summary>
    public class mutUTPath
    {
        private List<mutUTPath> m_children = new List<mutUTPath>();

        public mutUTPath() { Orientation = new Vector3D(0, 0, 1); }

        public Matrix3D Position { get; set; }
        public Vector3D Orientation { get; set; }
        public double LongitudinalSoundSpeed { get; set; }
        public double ShearSoundSpeed { get; set; }
        public double Delay { get; set; }
        public List<mutUTPath> Children { get { return m_children; } }

        public void AddChild(mutUTPath child) { m_children.Add(child); }
        public void ClearChildren() { m_children.Clear(); }
    }
}

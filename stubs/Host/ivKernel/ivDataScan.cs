// Stand-in for the host application's framework (ivKernel): the phased-array scan data model.
// A scan is saved to and loaded from a plain XML file written by XmlSerializer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Media.Media3D;

namespace ivKernel
{
    public class ivDataScan
    {
        public enum ivDataScanSource { ScanGenerator, eDataBase, eMTSCFile, eScanFile, eUserCreation }

        /// <summary>A range of contiguous elements (or channels) from FirstElement to LastElement, both included, in either order.</summary>
        public class ivDataPhasedArrayChannelRange
        {
            public ivDataPhasedArrayChannelRange() { IsEmpty = true; }
            public ivDataPhasedArrayChannelRange(int first, int last) { FirstElement = first; LastElement = last; }

            public int FirstElement { get; set; }
            public int LastElement { get; set; }
            public bool IsEmpty { get; set; }

            /// <summary>A new range holding no element.</summary>
            public static ivDataPhasedArrayChannelRange Empty { get { return new ivDataPhasedArrayChannelRange(); } }

            public int GetMinElement() { return Math.Min(FirstElement, LastElement); }
            public int GetMaxElement() { return Math.Max(FirstElement, LastElement); }

            public bool Contains(ivDataPhasedArrayChannelRange other)
            {
                if (other == null || other.IsEmpty) return true;
                return !IsEmpty && other.GetMinElement() >= GetMinElement() && other.GetMaxElement() <= GetMaxElement();
            }

            /// <summary>Shifts the range by offset.</summary>
            public void ApplyOffset(int offset)
            {
                if (IsEmpty) return;
                FirstElement += offset;
                LastElement += offset;
            }

            /// <summary>Widens the range so that it also covers other.</summary>
            public void AppendRange(ivDataPhasedArrayChannelRange other)
            {
                if (other == null || other.IsEmpty) return;
                if (IsEmpty) { FirstElement = other.FirstElement; LastElement = other.LastElement; IsEmpty = false; return; }
                int min = Math.Min(GetMinElement(), other.GetMinElement()), max = Math.Max(GetMaxElement(), other.GetMaxElement());
                FirstElement = min;
                LastElement = max;
            }

            /// <summary>The range from the lowest to the highest set bit of the mask.</summary>
            public static ivDataPhasedArrayChannelRange GetRangeOfActiveBits(uint mask)
            {
                int first = -1, last = -1;
                for (int i = 0; i < 32; i++)
                {
                    if ((mask & (1u << i)) == 0) continue;
                    if (first < 0) first = i;
                    last = i;
                }
                return first < 0 ? Empty : new ivDataPhasedArrayChannelRange(first, last);
            }

            public override bool Equals(object obj)
            {
                ivDataPhasedArrayChannelRange o = obj as ivDataPhasedArrayChannelRange;
                return o != null && ((IsEmpty && o.IsEmpty) || (o.FirstElement == FirstElement && o.LastElement == LastElement));
            }

            public override int GetHashCode() { return IsEmpty ? 0 : FirstElement * 397 ^ LastElement; }
        }

        /// <summary>Text lines that describe a scan.</summary>
        public class ivDataScanSummary
        {
            public string Type;
            public string Technique;
            public string NumberOfShots;
            public string DDF;
            public string PieceSoundVelocity;
            public string EmittingArray;
            public string EmittingWedgeSoundVelocity;
            public string ReceivingArray;
            public string ReceivingWedgeSoundVelocity;
        }

        public ivDataScan() { ScanId = Guid.NewGuid(); }

        public Guid ScanId { get; set; }
        public string Label { get; set; }
        public ivDataScanSource Source { get; set; }
        public bool CreatedByACQ { get; set; }
        public bool IsEqualisationScan { get; set; }
        public ivDataScenario Scenario { get; set; }
        public ivDataArray EmittingArray { get; set; }
        public ivDataArray ReceivingArray { get; set; }
        public ivDataPiece Piece { get; set; }
        public ivDataWedge EmittingWedge { get; set; }
        public ivDataWedge ReceivingWedge { get; set; }
        public ivDataEquipment Equipment { get; set; }
        public ivDataSwept Swept { get; set; }

        [XmlIgnore]
        public ivDataScanSummary Summary
        {
            get
            {
                ivDataScanSummary s = new ivDataScanSummary();
                s.Type = Swept != null ? Swept.Type.ToString() : string.Empty;
                s.Technique = Scenario != null ? Scenario.Technique.ToString() : string.Empty;
                s.NumberOfShots = Swept != null && Swept.Reception != null && Swept.Reception.Shots != null ? Swept.Reception.Shots.Count.ToString() : "0";
                s.DDF = Swept != null && Swept.DynamicFocusing ? Swept.NumberOfFocuses.ToString() : "No";
                s.PieceSoundVelocity = Piece != null ? Piece.LongitudinalSoundSpeed.ToString() : string.Empty;
                s.EmittingArray = EmittingArray != null ? string.Format("{0} elements, {1} MHz", EmittingArray.NumberOfElements, EmittingArray.Frequency) : string.Empty;
                s.EmittingWedgeSoundVelocity = EmittingWedge != null ? EmittingWedge.LongitudinalSoundSpeed.ToString() : string.Empty;
                s.ReceivingArray = ReceivingArray != null ? string.Format("{0} elements, {1} MHz", ReceivingArray.NumberOfElements, ReceivingArray.Frequency) : string.Empty;
                s.ReceivingWedgeSoundVelocity = ReceivingWedge != null ? ReceivingWedge.LongitudinalSoundSpeed.ToString() : string.Empty;
                return s;
            }
        }

        /// <summary>The entry point of the first emission shot, or the identity.</summary>
        public Matrix3D GetProbeToEntryPointTransformation()
        {
            if (Swept != null && Swept.Emission != null && Swept.Emission.Shots != null && Swept.Emission.Shots.Count > 0)
                return Swept.Emission.Shots[0].EntryPoint;
            return Matrix3D.Identity;
        }

        /// <summary>Channels the emission uses, over every shot.</summary>
        public ivDataPhasedArrayChannelRange GetTxChannelRange(int aperture, bool all_shots)
        {
            return Swept == null || Swept.Emission == null ? ivDataPhasedArrayChannelRange.Empty
                : Swept.Emission.GetChannelRange(EmittingArray != null ? EmittingArray.ElementChannelCorrespondance : null, aperture, all_shots);
        }

        /// <summary>Channels the reception uses, over every shot.</summary>
        public ivDataPhasedArrayChannelRange GetRxChannelRange(int aperture, bool all_shots)
        {
            return Swept == null || Swept.Reception == null ? ivDataPhasedArrayChannelRange.Empty
                : Swept.Reception.GetChannelRange(ReceivingArray != null ? ReceivingArray.ElementChannelCorrespondance : null, aperture, all_shots);
        }

        public void SaveToFile(string file)
        {
            using (StreamWriter writer = new StreamWriter(file))
                new XmlSerializer(typeof(ivDataScan)).Serialize(writer, this);
        }

        public static ivDataScan LoadFromFile(string file)
        {
            ivDataScan scan;
            using (StreamReader reader = new StreamReader(file))
                scan = (ivDataScan)new XmlSerializer(typeof(ivDataScan)).Deserialize(reader);
            scan.Source = ivDataScanSource.eScanFile;
            if (scan.Swept != null) scan.Swept.ResolveFocalLaws();
            return scan;
        }

        /// <summary>Two scans are equal when their definitions are, whatever their ids and labels.</summary>
        public override bool Equals(object obj)
        {
            ivDataScan o = obj as ivDataScan;
            if (o == null) return false;
            if (ReferenceEquals(this, o)) return true;
            return Definition() == o.Definition();
        }

        public override int GetHashCode()
        {
            return Swept == null ? 0 : (Swept.Emission != null && Swept.Emission.Shots != null ? Swept.Emission.Shots.Count : 0) * 31 + Swept.FocalLaws.Count;
        }

        private string Definition()
        {
            Guid id = ScanId; string label = Label; ivDataScanSource source = Source; bool eq = IsEqualisationScan; bool acq = CreatedByACQ;
            ScanId = Guid.Empty; Label = null; Source = ivDataScanSource.ScanGenerator; IsEqualisationScan = false; CreatedByACQ = false;
            try
            {
                using (StringWriter writer = new StringWriter())
                {
                    new XmlSerializer(typeof(ivDataScan)).Serialize(writer, this);
                    return writer.ToString();
                }
            }
            finally { ScanId = id; Label = label; Source = source; IsEqualisationScan = eq; CreatedByACQ = acq; }
        }
    }

    public class ivDataScenario
    {
        public enum ivDataTechnique { PulseEcho, PitchAndCatch, Paintbrush, FrontSurfaceTandem, PitchCatchPulseEcho }
        public ivDataTechnique Technique { get; set; }
    }

    public class ivDataChannelElementCorrespondance
    {
        public enum ivDataChannelElementCorrespondanceSlope { NEGATIVE = -1, POSITIVE = 1 }

        public ivDataChannelElementCorrespondance() : this(0) { }
        /// <summary>Element i on channel i.</summary>
        public ivDataChannelElementCorrespondance(int number_of_elements)
        {
            NumberOfElements = number_of_elements;
            Slope = ivDataChannelElementCorrespondanceSlope.POSITIVE;
        }

        public int NumberOfElements { get; set; }
        public int FirstChannel { get; set; }
        public ivDataChannelElementCorrespondanceSlope Slope { get; set; }

        /// <summary>The channel of an element: element i on channel FirstChannel + i, or in reverse order for a negative slope.</summary>
        public int GetChannel(int element)
        {
            return Slope == ivDataChannelElementCorrespondanceSlope.NEGATIVE ? FirstChannel + NumberOfElements - 1 - element : FirstChannel + element;
        }
    }

    public class ivDataArray
    {
        public enum ivDataArrayType { Linear, Matrix }
        public double Frequency { get; set; }
        public int NumberOfElements { get; set; }
        public ivDataArrayType Type { get; set; }
        public ivDataChannelElementCorrespondance ElementChannelCorrespondance { get; set; }
    }

    public class ivDataPiece
    {
        public enum ivDataPieceType { Flat, Cylindrical }
        public double LongitudinalSoundSpeed { get; set; }
        public double TransversalSoundSpeed { get; set; }
        public bool ShearWaves { get; set; }
        public ivDataPieceType Type { get; set; }
    }

    public class ivDataWedge
    {
        public double LongitudinalSoundSpeed { get; set; }
        public double TransversalSoundSpeed { get; set; }
    }

    public class ivDataEquipment
    {
        public enum ivDataEquipmentType { FPA128M }
        public ivDataEquipmentType Type { get; set; }
        public double DelayStepRx { get; set; }
        public double DelayStepTx { get; set; }
        public int MaxActiveChannels { get; set; }
        public int NumberOfChannels { get; set; }
        public int MaxDDFLaws { get; set; }
    }

    public class ivDataFocalLaw
    {
        public int Id { get; set; }
        public bool[] ApertureMask { get; set; }
        public double[] Apodizations { get; set; }
        public double[] Delays { get; set; }
    }

    public class ivDataSwept
    {
        public enum ivDataSweptType { Electronic, Angular }

        public ivDataSweptType Type { get; set; }
        public bool DynamicFocusing { get; set; }
        public int NumberOfFocuses { get; set; }
        public List<ivDataFocalLaw> FocalLaws { get; set; } = new List<ivDataFocalLaw>();
        public ivDataEmission Emission { get; set; }
        public ivDataReception Reception { get; set; }

        public void AddFocalLaw(ivDataFocalLaw focal_law) { FocalLaws.Add(focal_law); }
        public ivDataFocalLaw GetFocalLawById(int id) { return FocalLaws.Find(f => f.Id == id); }

        /// <summary>Points the shots of a loaded scan at the focal laws their ids name.</summary>
        internal void ResolveFocalLaws()
        {
            if (Emission != null && Emission.Shots != null)
                foreach (ivDataEmissionShot shot in Emission.Shots) shot.FocalLaw = GetFocalLawById(shot.FocalLawId);
            if (Reception != null && Reception.Shots != null)
                foreach (ivDataReceptionShot shot in Reception.Shots)
                    foreach (ivDataFocalizationPoint point in shot.FocalizationPoints) point.FocalLaw = GetFocalLawById(point.FocalLawId);
        }
    }

    /// <summary>Common part of the emission and reception shots.</summary>
    public class ivDataShot
    {
        public int FirstElement { get; set; }
        public double WedgeDelay { get; set; }
        public Matrix3D ApertureCenter { get; set; }
        public Matrix3D EntryPoint { get; set; }
    }

    public class ivDataEmissionShot : ivDataShot
    {
        private ivDataFocalLaw m_focal_law;
        private int m_focal_law_id;

        [XmlIgnore]
        public ivDataFocalLaw FocalLaw { get { return m_focal_law; } set { m_focal_law = value; if (value != null) m_focal_law_id = value.Id; } }
        public int FocalLawId { get { return m_focal_law != null ? m_focal_law.Id : m_focal_law_id; } set { m_focal_law_id = value; } }
        public Matrix3D FocusPosition { get; set; }
    }

    public class ivDataFocalizationPoint
    {
        private ivDataFocalLaw m_focal_law;
        private int m_focal_law_id;

        [XmlIgnore]
        public ivDataFocalLaw FocalLaw { get { return m_focal_law; } set { m_focal_law = value; if (value != null) m_focal_law_id = value.Id; } }
        public int FocalLawId { get { return m_focal_law != null ? m_focal_law.Id : m_focal_law_id; } set { m_focal_law_id = value; } }
        public double TimeOfFlight { get; set; }
        public Matrix3D FocusPosition { get; set; }
        public Matrix3D ApplicationPoint { get; set; }
    }

    public class ivDataReceptionShot : ivDataShot
    {
        public double ApertureCenterDelay { get; set; }
        public ivDataUTPath UTPath { get; set; }
        public List<ivDataFocalizationPoint> FocalizationPoints { get; set; } = new List<ivDataFocalizationPoint>();
        public void AddFocalizationPoint(ivDataFocalizationPoint point) { FocalizationPoints.Add(point); }
    }

    /// <summary>Common part of emission and reception: the first element and the element step between shots (none for a static swept).</summary>
    public class ivDataAperture<TShot> where TShot : ivDataShot
    {
        public int FirstElement { get; set; }
        public int? Step { get; set; }
        public List<TShot> Shots { get; set; }

        /// <summary>The channels shot number <paramref name="shot"/> uses, for an aperture of the given size.</summary>
        public ivDataScan.ivDataPhasedArrayChannelRange GetShotChannelRange(int shot, ivDataChannelElementCorrespondance correspondance, int aperture)
        {
            if (Shots == null || shot < 0 || shot >= Shots.Count) return ivDataScan.ivDataPhasedArrayChannelRange.Empty;
            int first = Shots[shot].FirstElement, last = first + aperture - 1;
            // The aperture ends at the array's last element.
            if (correspondance != null) { first = correspondance.GetChannel(first); last = correspondance.GetChannel(Math.Min(last, correspondance.NumberOfElements - 1)); }
            return new ivDataScan.ivDataPhasedArrayChannelRange(first, last);
        }

        internal ivDataScan.ivDataPhasedArrayChannelRange GetChannelRange(ivDataChannelElementCorrespondance correspondance, int aperture, bool all_shots)
        {
            ivDataScan.ivDataPhasedArrayChannelRange range = ivDataScan.ivDataPhasedArrayChannelRange.Empty;
            int count = Shots == null ? 0 : (all_shots ? Shots.Count : Math.Min(1, Shots.Count));
            for (int i = 0; i < count; i++)
                range.AppendRange(GetShotChannelRange(i, correspondance, aperture));
            return range;
        }
    }

    public class ivDataEmission : ivDataAperture<ivDataEmissionShot> { }

    public class ivDataReception : ivDataAperture<ivDataReceptionShot> { }

    public class ivDataUTPath
    {
        public double Delay { get; set; }
        public double ShearSoundSpeed { get; set; }
        public double LongitudinalSoundSpeed { get; set; }
        public Vector3D Orientation { get; set; }
        public Matrix3D Position { get; set; }
        public List<ivDataUTPath> Children { get; set; } = new List<ivDataUTPath>();
    }
}

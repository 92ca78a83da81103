// Stand-in for the host application's framework (mutKernel): the reconstructer manager that hands acquired frames to the panels.
using System;
using System.Collections.Generic;
using System.Threading;

namespace mutKernel
{
    /// <summary>One acquired frame of a channel, as a frame source delivers it.</summary>
    public class mutReconstructerFrame
    {
        public mutReconstructerFrame()
        {
            Amplitudes = new List<double[]>();
            SoundPaths = new List<double[]>();
            Ranges = new List<double[]>();
            ValidValues = new List<uint>();
            Echoes = new List<mutEcho[]>();
            Encoders = new int[0];
            Positions = new double[0];
        }

        public uint Frame { get; set; }
        /// <summary>A-scan amplitudes, one array per signal (shot).</summary>
        public List<double[]> Amplitudes { get; set; }
        /// <summary>Sound path (base unit) of each amplitude.</summary>
        public List<double[]> SoundPaths { get; set; }
        public List<double[]> Ranges { get; set; }
        public List<uint> ValidValues { get; set; }
        /// <summary>Gate echoes (amplitudes and times of flight), one array per signal.</summary>
        public List<mutEcho[]> Echoes { get; set; }
        public int[] Encoders { get; set; }
        public double[] Positions { get; set; }
        public bool HasAlarm { get; set; }
        public bool Error { get; set; }
    }

    /// <summary>Gives the frame number frame (uint.MaxValue: the last one) of channel of metachannel, or null when there is none.</summary>
    public delegate mutReconstructerFrame mutFrameSource(mutMetaChannel meta_channel, uint frame, uint channel);

    /// <summary>
    /// Hands on the frames of its metachannel. The frames come from FrameSource, or when it is not set from
    /// DefaultFrameSource, which the host (or the device side) sets. Without a source, no frame is available.
    /// </summary>
    public class mutReconstructerManager
    {
        public struct GetSignalParameters
        {
            public uint Frame;
            public uint Channel;
            public int IdImage;
            public int StretchedSamples;
        }

        private readonly object m_lock = new object();
        private mutMetaChannel m_meta_channel;
        private bool m_paused;

        public static mutFrameSource DefaultFrameSource { get; set; }
        public mutFrameSource FrameSource { get; set; }

        public mutMetaChannel MetaChannel { get { return m_meta_channel; } }

        public void SetMetaChannel(mutMetaChannel meta_channel) { m_meta_channel = meta_channel; }
        public void UpdateSetup() { }
        public void Lock() { Monitor.Enter(m_lock); }
        public void Unlock() { Monitor.Exit(m_lock); }
        public void Pause() { m_paused = true; }
        public void Resume() { m_paused = false; }

        private mutReconstructerFrame GetFrame(uint frame, uint channel)
        {
            if (m_paused)
                return null;
            mutFrameSource source = FrameSource ?? DefaultFrameSource;
            return source == null ? null : source(m_meta_channel, frame, channel);
        }

        public bool GetSignalFrame(ref GetSignalParameters parameters, out List<double[]> amplitudes, out List<double[]> sound_paths, out List<double[]> ranges, out List<uint> valid_values, out bool error)
        {
            mutReconstructerFrame data = GetFrame(parameters.Frame, parameters.Channel);
            amplitudes = data == null ? null : data.Amplitudes;
            sound_paths = data == null ? null : data.SoundPaths;
            ranges = data == null ? null : data.Ranges;
            valid_values = data == null ? null : data.ValidValues;
            error = data == null || data.Error;
            return data != null;
        }

        public bool GetSignalFrame(ref GetSignalParameters parameters, out float[][] amplitudes, out float[][] sound_paths, out int[][] frames, out uint[] channels, out bool[] has_alarms)
        {
            mutReconstructerFrame data = GetFrame(parameters.Frame, parameters.Channel);
            int count = data == null ? 0 : data.Amplitudes.Count;
            amplitudes = new float[count][];
            sound_paths = new float[count][];
            frames = new int[count][];
            channels = new uint[count];
            has_alarms = new bool[count];
            for (int i = 0; i < count; i++)
            {
                amplitudes[i] = Array.ConvertAll(data.Amplitudes[i], v => (float)v);
                sound_paths[i] = i < data.SoundPaths.Count ? Array.ConvertAll(data.SoundPaths[i], v => (float)v) : new float[0];
                frames[i] = new int[] { (int)data.Frame };
                channels[i] = parameters.Channel;
                has_alarms[i] = data.HasAlarm;
            }
            return data != null;
        }

        public bool GetSignalAT(uint channel, int frame, out List<mutEcho[]> echoes, out List<uint> valid_values)
        {
            mutReconstructerFrame data = GetFrame(frame < 0 ? uint.MaxValue : (uint)frame, channel);
            echoes = data == null ? null : data.Echoes;
            valid_values = data == null ? null : data.ValidValues;
            return data != null;
        }

        public bool GetEncodersFrame(uint frame, uint channel, out int[] encoders, out uint valid_encoders)
        {
            mutReconstructerFrame data = GetFrame(frame, channel);
            encoders = data == null ? null : data.Encoders;
            valid_encoders = data == null ? 0 : (uint)data.Encoders.Length;
            return data != null;
        }

        /// <summary>
        /// World coordinates of a frame: the machine positions, and the encoder values when the caller's
        /// coordinates are an int[]; other coordinate objects of the caller are left as they are.
        /// </summary>
        public bool GetWorldCoordsFrame<T>(uint frame, uint channel, ref T coordinates, ref double[] positions, ref uint valid_positions)
        {
            mutReconstructerFrame data = GetFrame(frame, channel);
            if (data == null)
                return false;
            if (typeof(T) == typeof(int[]))
                coordinates = (T)(object)data.Encoders;
            if (positions == null || positions.Length < data.Positions.Length)
                positions = new double[data.Positions.Length];
            Array.Copy(data.Positions, positions, data.Positions.Length);
            valid_positions = (uint)data.Positions.Length;
            return true;
        }
    }
}

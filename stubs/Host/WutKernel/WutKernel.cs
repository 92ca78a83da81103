// Stand-in for the host application's framework (WutKernel): the wrapper bases of channels, metachannels and providers.
using System;

namespace WutKernel
{
    /// <summary>Driver-side wrapper of a channel.</summary>
    public class WChannelUT
    {
    }

    /// <summary>Driver-side wrapper of a metachannel.</summary>
    public class WMetaChannelUT
    {
        public virtual void UpdateFrameDefinition() { }
    }

    /// <summary>Driver-side wrapper of a world coordinates provider (a kinematics link).</summary>
    public class WWorldCoordinatesProvider
    {
        protected bool m_connected;

        public virtual string ConfigurationFile { get; set; }
        public bool Connected { get { return m_connected; } }

        public virtual bool Connect() { m_connected = true; return true; }
        public virtual bool Disconnect() { m_connected = false; return true; }
    }
}

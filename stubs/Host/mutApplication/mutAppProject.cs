// Stand-in for the host application's framework (mutApplication): acquisition projects and the object factory.
using System;
using mutKernel;

namespace mutApplication
{
    /// <summary>An acquisition project of the application; its metachannel is made by the acquisition system's factory.</summary>
    public class mutAppProject : mutProject
    {
        public mutProbeHolder ProbeHolder { get; set; }
    }

    public class mutAppObjectFactory : mutObjectFactory
    {
    }
}

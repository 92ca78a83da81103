/*
 * Contract for listing available probes, counting connectors, and checking whether a pin range is
 * free while ignoring one given probe.
 */
using mutKernel;
using System.Collections.Generic;

namespace ivF1 {

    public interface ivF1ArrayProbeHelper {

        List<mutProbe> GetAvailableProbes();

        int GetNumberOfConnectors();

        bool IsRangeAvailable(int minPin, int maxPin, ivF1ArrayProbe excludedProbe);

    }
}

/*
 * Contract that returns every available physical signal module as a list.
 */
using System.Collections.Generic;

namespace ivF1.LogicalSignals.Interfaces {

    public interface IivF1PhysicalSignalModuleProvider {

        List<IivF1PhysicalSignalModule> GetAllModules();

    }
}

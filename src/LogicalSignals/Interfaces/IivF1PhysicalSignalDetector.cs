/*
 * Contract that returns a list of every physical signal it detects.
 */
using System.Collections.Generic;
using ivF1.LogicalSignals.Entities;

namespace ivF1.LogicalSignals.Interfaces {

    public interface IivF1PhysicalSignalDetector {

        List<ivF1PhysicalSignal> DetectAllPhysicalSignals();

    }
}

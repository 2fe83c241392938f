// Stand-in for Unity ML-Agents' sensors (Unity.MLAgents.Sensors), not its code: the observations an
// agent collects before each decision, kept in order as floats.
using System.Collections.Generic;

namespace Unity.MLAgents.Sensors
{
    public class VectorSensor
    {
        internal readonly List<float> observations = new List<float>();
        public void AddObservation(bool observation) => observations.Add(observation ? 1 : 0);
        public void AddObservation(float observation) => observations.Add(observation);
    }
}

// Stand-in for Unity ML-Agents' sensors (Unity.MLAgents.Sensors), not its code: what an agent
// observes before each decision. The stand-in's policy picks at random, so it reads none of them.
namespace Unity.MLAgents.Sensors
{
    public class VectorSensor
    {
        public void AddObservation(bool observation) { }
        public void AddObservation(float observation) { }
    }
}

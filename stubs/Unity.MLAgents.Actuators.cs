// Stand-in for Unity ML-Agents' actuators (Unity.MLAgents.Actuators), not its code: the actions of
// one decision, one per discrete branch.
namespace Unity.MLAgents.Actuators
{
    public struct ActionBuffers
    {
        public int[] DiscreteActions;
    }
}

// Stand-in for Unity ML-Agents (Unity.MLAgents), not its code: an Agent's decisions, episodes and
// rewards. A requested decision is answered at the next frame, as the Academy does. Hiram's trained
// model is not in the project, so each discrete branch is picked at random from the branch sizes
// that the scene sets, unless a test hands the agent the actions to take.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Unity.MLAgents.Actuators;
using Unity.MLAgents.Sensors;

namespace Unity.MLAgents
{
    public class Agent : MonoBehaviour
    {
        /// <summary>The discrete branch sizes, as Behavior Parameters set them.</summary>
        public int[] branchSizes = new int[0];
        /// <summary>Stand-in only: actions handed in by a test, taken before any random pick.</summary>
        public readonly Queue<int[]> actionsToTake = new Queue<int[]>();
        float cumulativeReward;

        public virtual void OnEpisodeBegin() { }
        public virtual void CollectObservations(VectorSensor sensor) { }
        public virtual void OnActionReceived(ActionBuffers actions) { }

        public void RequestDecision() => Engine.nextFrame.Add(Decide);

        void Decide()
        {
            CollectObservations(new VectorSensor());
            int[] actions = actionsToTake.Count > 0 ? actionsToTake.Dequeue() : branchSizes.Select(size => Random.Range(0, size)).ToArray();
            OnActionReceived(new ActionBuffers { DiscreteActions = actions });
        }

        /// <summary>Resets the reward and begins a new episode.</summary>
        public void EndEpisode()
        {
            cumulativeReward = 0;
            OnEpisodeBegin();
        }

        public void AddReward(float increment) => cumulativeReward += increment;
        public float GetCumulativeReward() => cumulativeReward;
    }
}

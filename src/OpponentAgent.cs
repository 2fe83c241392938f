/*
 * Drives the opponent as an ML-Agents agent. Observations are read from GameController and
 * ScoreKeeping1, which are found by object name on every call, and each decision is passed to
 * GameController's OpponentAITurn coroutine. Every call to OnActionReceived ends the episode, so
 * each decision is its own one-step episode.
 */
using UnityEngine;
using Unity.MLAgents;
using Unity.MLAgents.Sensors;
using Unity.MLAgents.Actuators;
using System.Linq;

public class OpponentAgent : Agent
{
    [SerializeField] public GameObject GameController;
    [SerializeField] public GameObject ScoreKeeping;

    /// <summary>
    /// Holds the last chosen decision branch value, which is fed back as the final observation on
    /// the next request.
    /// </summary>
    private int decisionNo;

    public override void OnEpisodeBegin()
    {
    }

    public override void CollectObservations(VectorSensor sensor)
    {
        sensor.AddObservation(GameObject.Find("GameController").GetComponentInChildren<GameController>().win);
        sensor.AddObservation(GameObject.Find("GameController").GetComponentInChildren<GameController>().iOpponentBet);
        sensor.AddObservation(GameObject.Find("ScoreKeeping").GetComponentInChildren<ScoreKeeping1>().iOpponentMoneyPile);
        sensor.AddObservation(GameObject.Find("ScoreKeeping").GetComponentInChildren<ScoreKeeping1>().bOpponentProfit);
        sensor.AddObservation(GameObject.Find("GameController").GetComponentInChildren<GameController>().bPlayerBetTurn);
        sensor.AddObservation(GameObject.Find("GameController").GetComponentInChildren<GameController>().iPlayerChoice);
        // The hand values are added only when the list is non-empty, so the observation count is 7
        // or 9. Indices 0 and 1 are read, so a non-empty list needs at least two entries.
        if (GameObject.Find("GameController").GetComponentInChildren<GameController>().opponentHandValue.Any())
        {
            sensor.AddObservation(GameObject.Find("GameController").GetComponentInChildren<GameController>().opponentHandValue[0]);
            sensor.AddObservation(GameObject.Find("GameController").GetComponentInChildren<GameController>().opponentHandValue[1]);
        }

        sensor.AddObservation(decisionNo);
    }

    public override void OnActionReceived(ActionBuffers actions)
    {
        // A player choice of 3 skips the decision entirely, but the episode still ends below.
        if (GameObject.Find("GameController").GetComponentInChildren<GameController>().iPlayerChoice != 3)
        {
            decisionNo = actions.DiscreteActions[0];
            int betValue = actions.DiscreteActions[1];

            // Each branch value gets a fixed reward: 0 gives -20, 1 gives +30 and 2 gives -20,
            // while any other value adds nothing.
            if (decisionNo == 0)
            {
                AddReward(-20);
            }
            if (decisionNo == 1)
            {
                AddReward(30);
            }
            if (decisionNo == 2)
            {
                AddReward(-20f);
            }

            Debug.Log(GetCumulativeReward());

            StartCoroutine(GameController.GetComponentInChildren<GameController>().OpponentAITurn(decisionNo, betValue));
        }
        EndEpisode();
    }

    void Update()
    {

    }

}

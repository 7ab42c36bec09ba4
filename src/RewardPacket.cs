/*
 * Asset holding a list of rewards that FortuneWheel.InitializeWheel reads by index.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class RewardPacket : ScriptableObject
{
    public List<Reward> rewards;
}

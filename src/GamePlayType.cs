/// <summary>
/// Serializable gameplay types, including the endless Domination and Mob Boss modes.
/// </summary>
[System.Serializable]
public enum GamePlayType { Random, Cascade, DominationEndless, MobBossEndless }

/// <summary>
/// Tones for mission log entries, and mission lifecycle states.
/// </summary>
public enum MissionLogState { POSITIVE, NEGATIVE, SPECIAL, NULL }
public enum MissionState { INACTIVE, ACTIVE, COMPLETE, LOCKED }

/// <summary>
/// Ad networks that mediation can choose between; UnityAds is value 0.
/// </summary>
public enum Mediation { UnityAds, AdMob, Pangolin }

/// <summary>
/// Camera shake intensities, from none through small, medium and big.
/// </summary>
public enum CameraShakeStrength { none, small, medium, big }

/// <summary>
/// Login methods: by device, through a game service, or the third listed provider.
/// </summary>
public enum LoginType { Device, GameService, KTPlay }

/// <summary>
/// The tags the game's objects carry.
/// </summary>
public static class GameObjectTags
{
    public const string Player = "Player";
    public const string VehicleTrailer = "VehicleTrailer";
}

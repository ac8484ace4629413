/// <summary>
/// A vehicle that a garage area can spawn (VehicleGarageSpawnArea.Spawn).
/// </summary>
public class GameVehicle {
}

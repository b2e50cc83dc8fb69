// The game's PlayerPrefs keys.
public class GameEnums
{
	/// <summary>
	/// Each value equals its constant's own name; the tests read Bike5UnLocked and Bike8UnLocked
	/// back as the string "true".
	/// </summary>
	public const string TotalUnlockedLevs = "TotalUnlockedLevs",
		Bike2UnLocked = "Bike2UnLocked", Bike3UnLocked = "Bike3UnLocked", Bike4UnLocked = "Bike4UnLocked", Bike5UnLocked = "Bike5UnLocked",
		Bike6UnLocked = "Bike6UnLocked", Bike7UnLocked = "Bike7UnLocked", Bike8UnLocked = "Bike8UnLocked";
}

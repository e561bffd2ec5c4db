/// <summary>
/// An enum named Direction that declares no named values.
/// </summary>
public enum Direction {
}

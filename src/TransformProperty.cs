/// <summary>
/// An enum named TransformProperty that declares no named values.
/// </summary>
public enum TransformProperty {
}

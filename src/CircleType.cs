/// <summary>
/// The kind of a clickable circle: the right one scores a point, the false one costs one.
/// </summary>
public enum CircleType
{
    Right,
    False
}

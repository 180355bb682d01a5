/// <summary>
/// Declares an internal class whose body has no members at all.
/// </summary>
internal class EmptyMarker
{
}

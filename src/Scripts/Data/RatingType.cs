/// <summary>
/// Holder for map rating constants
/// </summary>
public static class RatingType
{
}

/// <summary>
/// An enum of two values, leftfoot and rightfoot.
/// </summary>
public enum ItemPlace
{
    leftfoot,
    rightfoot
}

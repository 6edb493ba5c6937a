/// <summary>
/// An upgrade slot type that declares nothing beyond what it inherits from WheelsFeature.
/// </summary>
public class CarWheelsFeature : WheelsFeature
{
}

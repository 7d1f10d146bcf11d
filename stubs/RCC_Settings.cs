// Stand-in for the car controller asset's settings: the two steering choices that gameplay.cs sets.
public class RCC_Settings
{
	public static RCC_Settings Instance { get; } = new RCC_Settings ();

	public bool useAccelerometerForSteering;
	public bool useSteeringWheelForSteering;
}

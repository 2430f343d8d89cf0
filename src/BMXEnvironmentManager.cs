/// <summary>
/// A single shared instance whose Initialise only sets the Initialised flag.
/// </summary>
public class BMXEnvironmentManager
{
	public static readonly BMXEnvironmentManager Instance = new BMXEnvironmentManager();

	public bool Initialised;

	public void Initialise()
	{
		Initialised = true;
	}
}

/// <summary>
/// A static stop_timer flag that the tests expect completing a level to clear.
/// </summary>
public class controller {

	public static bool stop_timer;
}

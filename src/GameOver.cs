/// <summary>
/// A static game-over flag that the status line reports as GAME OVER.
/// </summary>
public class GameOver {

	public static bool game_Over;
}

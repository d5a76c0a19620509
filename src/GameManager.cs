/// <summary>
/// The game state shared by every scene.
/// </summary>
public class GameManager {

	public static GameManager Instance = new GameManager ();

	// The health bar's visible fraction, 1 when full.
	public float damage = 1;
	public bool chechk_comp;
	public int ModeSelect;
	// The goat skin, 1 to 4.
	public int carnmbr = 1;
	public bool firsttime = true;
	public int hittednmbr;
}

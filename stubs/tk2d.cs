// Stand-in for the 2D Toolkit sprites: components that hold what the scripts set, and draw nothing.
using UnityEngine;

public class tk2dClippedSprite : Component
{
	// Its width is how much of the sprite shows, 0 to 1.
	public Rect ClipRect;
}

public class tk2dSprite : Component
{
	public Color color;
}

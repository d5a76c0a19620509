// Stand-in for the ScrollSnapRect UI script: holds the page of the level list it opens on, and scrolls nothing.
using UnityEngine;

public class ScrollSnapRect : Component
{
	public int startingPage;
}

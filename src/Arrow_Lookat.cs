/*
 * Each frame, turns this object to face a stop for the current level: the level number from prefs1
 * selects one of eight stop arrays, and each active stop in it is looked at in turn. The last
 * active stop in array order decides the final facing; a level outside 1 to 8 or no active stop
 * leaves the rotation unchanged.
 */
using UnityEngine;

public class Arrow_Lookat : MonoBehaviour {
	
	/// <summary>
	/// Stopslvl1 to Stopslvl8 hold the stops for levels 1 to 8 respectively.
	/// </summary>
	public GameObject[] Stopslvl1; 
	public GameObject[] Stopslvl2; 
	public GameObject[] Stopslvl3; 
	public GameObject[] Stopslvl4; 
	public GameObject[] Stopslvl5; 
	public GameObject[] Stopslvl6; 
	public GameObject[] Stopslvl7; 
	public GameObject[] Stopslvl8; 
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (prefs1.GetLevelNumberCURRENT () == 1) {

			// The loop never breaks early, so a later active stop overrides an earlier one.
			for (int i=0; i<Stopslvl1.Length;i++)
			{
				if(Stopslvl1[i].activeSelf)
				{

					this.transform.LookAt(Stopslvl1[i].transform);
				}
				
			}
		}

		if (prefs1.GetLevelNumberCURRENT () == 2) {
			
			for (int i=0; i<Stopslvl2.Length;i++)
			{
				if(Stopslvl2[i].activeSelf)
				{

					this.transform.LookAt(Stopslvl2[i].transform);
				}
				
			}
		}

		if (prefs1.GetLevelNumberCURRENT () == 3) {
			
			for (int i=0; i<Stopslvl3.Length;i++)
			{
				if(Stopslvl3[i].activeSelf)
				{

					this.transform.LookAt(Stopslvl3[i].transform);
				}
				
			}
		}

		if (prefs1.GetLevelNumberCURRENT () == 4) {
			
			for (int i=0; i<Stopslvl4.Length;i++)
			{
				if(Stopslvl4[i].activeSelf)
				{

					this.transform.LookAt(Stopslvl4[i].transform);
				}
				
			}
		}

		if (prefs1.GetLevelNumberCURRENT () == 5) {
			
			for (int i=0; i<Stopslvl5.Length;i++)
			{
				if(Stopslvl5[i].activeSelf)
				{

					this.transform.LookAt(Stopslvl5[i].transform);
				}
				
			}
		}

		if (prefs1.GetLevelNumberCURRENT () == 6) {
			
			for (int i=0; i<Stopslvl6.Length;i++)
			{
				if(Stopslvl6[i].activeSelf)
				{

					this.transform.LookAt(Stopslvl6[i].transform);
				}
				
			}
		}

		if (prefs1.GetLevelNumberCURRENT () == 7) {
			
			for (int i=0; i<Stopslvl7.Length;i++)
			{
				if(Stopslvl7[i].activeSelf)
				{

					this.transform.LookAt(Stopslvl7[i].transform);
				}
				
			}
		}

		if (prefs1.GetLevelNumberCURRENT () == 8) {
			
			for (int i=0; i<Stopslvl8.Length;i++)
			{
				if(Stopslvl8[i].activeSelf)
				{

					this.transform.LookAt(Stopslvl8[i].transform);
				}
				
			}
		}
	}
}

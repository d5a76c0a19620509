using UnityEngine;

/// <summary>
/// Turns this object toward an active stop in the array for the current level; levels outside 1 to
/// 8 leave its rotation unchanged.
/// </summary>
public class Arrow_Lookat : MonoBehaviour {
	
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

			// The loop does not stop at the first match, so when several stops are active the last
			// one in the array wins. With none active, the previous facing is kept.
			for (int added=0; added<Stopslvl1.Length;added++)
			{
				// An empty array slot throws here.
				if(Stopslvl1[added].activeSelf)
				{

					this.transform.LookAt(Stopslvl1[added].transform);
				}
				
			}
		}

		if (prefs1.GetLevelNumberCURRENT () == 2) {
			
			for (int added=0; added<Stopslvl2.Length;added++)
			{
				if(Stopslvl2[added].activeSelf)
				{

					this.transform.LookAt(Stopslvl2[added].transform);
				}
				
			}
		}

		if (prefs1.GetLevelNumberCURRENT () == 3) {
			
			for (int added=0; added<Stopslvl3.Length;added++)
			{
				if(Stopslvl3[added].activeSelf)
				{

					this.transform.LookAt(Stopslvl3[added].transform);
				}
				
			}
		}

		if (prefs1.GetLevelNumberCURRENT () == 4) {
			
			for (int added=0; added<Stopslvl4.Length;added++)
			{
				if(Stopslvl4[added].activeSelf)
				{

					this.transform.LookAt(Stopslvl4[added].transform);
				}
				
			}
		}

		if (prefs1.GetLevelNumberCURRENT () == 5) {
			
			for (int added=0; added<Stopslvl5.Length;added++)
			{
				if(Stopslvl5[added].activeSelf)
				{

					this.transform.LookAt(Stopslvl5[added].transform);
				}
				
			}
		}

		if (prefs1.GetLevelNumberCURRENT () == 6) {
			
			for (int added=0; added<Stopslvl6.Length;added++)
			{
				if(Stopslvl6[added].activeSelf)
				{

					this.transform.LookAt(Stopslvl6[added].transform);
				}
				
			}
		}

		if (prefs1.GetLevelNumberCURRENT () == 7) {
			
			for (int added=0; added<Stopslvl7.Length;added++)
			{
				if(Stopslvl7[added].activeSelf)
				{

					this.transform.LookAt(Stopslvl7[added].transform);
				}
				
			}
		}

		if (prefs1.GetLevelNumberCURRENT () == 8) {
			
			for (int added=0; added<Stopslvl8.Length;added++)
			{
				if(Stopslvl8[added].activeSelf)
				{

					this.transform.LookAt(Stopslvl8[added].transform);
				}
				
			}
		}
	}
}

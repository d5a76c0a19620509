using UnityEngine;
 
public class waveCheck : MonoBehaviour {

	public GameObject[] levels;
	bool onetime;
	int spawnCounter = 1;
	// The hit count whose batch was last switched on, so each wave fires once.
	int lastWave;
	// Use this for initialization
	void Start ()
	{
		onetime = true;
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < 9; i++)
		{
			if (levels[i].activeSelf)
			{
				if (GameManager.Instance.hittednmbr == 5 || GameManager.Instance.hittednmbr == 10 ||
				    GameManager.Instance.hittednmbr == 15 || GameManager.Instance.hittednmbr == 20)
				{
					if (onetime && GameManager.Instance.hittednmbr != lastWave)
					{
						onetime = false;
						lastWave = GameManager.Instance.hittednmbr;
						// Starting at the hit count means a count of 5 turns on children 5 through
						// 9.
						for (int o = GameManager.Instance.hittednmbr; o < levels[i].transform.childCount; o++)
						{
							spawnCounter++;
							levels[i].transform.GetChild(o).gameObject.SetActive(true);
							// Only a full batch of five rearms onetime; a shorter batch leaves it
							// false.
							if (spawnCounter > 5)
							{
								spawnCounter = 1;
								onetime = true;
								break;
							}
						}
					}
					
				}
			}
		}

	}
}

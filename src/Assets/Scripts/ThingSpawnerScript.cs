/*
 * Places every pickup once at Start. It steps x by spawnCooldown from spawnStart until twice the
 * door distance before the door. Each step rolls 0–10: below 2 may place a bad thing, 2–6 places a
 * good thing, and higher places nothing.
 */
using UnityEngine;

public class ThingSpawnerScript : MonoBehaviour
{
    public GameObject[] goodThings;
	public GameObject[] badThings;

	public GameObject door;

	private int meanCooldown = 1;

	public Difficulty diff;

	private int lastThing = 1;
	private int lastButOne = 1;

	public float spawnStart;
	public float spawnCooldown;

    // Start is called before the first frame update
    void Start()
    {
		float doorDistance = door.GetComponent<DoorDist>().GetDist();

		float limit = spawnStart;

        while (limit < door.transform.position.x - (doorDistance * 2))
        {
			spawnStart += spawnCooldown;
			float rarityCheck = Random.Range(0f, 10f);
			// A bad thing also needs positive meanCooldown, which good things raise. Both last
			// recorded steps must be non-bad. Since both start at 1, the first two recorded steps
			// can't be bad, and a blocked bad roll records nothing.
			if (rarityCheck < 2)
			{
				if (lastThing + lastButOne < 1 && meanCooldown > 0)
				{
					SpawnThing(badThings[Random.Range(0, badThings.Length)], limit);
					meanCooldown -= 1;
					lastButOne = lastThing;
					lastThing = 1;
				}
			}
			else if (rarityCheck < 6)
			{
				SpawnThing(goodThings[Random.Range(0, goodThings.Length)], limit);
				meanCooldown += 1;
				lastButOne = lastThing;
				lastThing = 0;
			}
			else
			{
				lastButOne = lastThing;
				lastThing = 0;
			}
			limit += spawnCooldown;
		}

		
    }

    void FixedUpdate()
    {
    }

    void SpawnThing(GameObject thing, float position)
    {
		// Each thing gets a random height from 1.5 to 9 and a z of -1.
		Instantiate(thing, new Vector3(position, Random.Range(1.5f,9), -1), Quaternion.identity);
    }
}

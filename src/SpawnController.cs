/*
 * Spawns objects at random spawn points while enabled, restarting both loops on each enable and
 * stopping them on disable. Every tenth spawn after the first is a special object, chosen from
 * clock, star or bomb. A second loop shortens the wait between spawns over time.
 */
using UnityEngine;
using System.Collections;

public class SpawnController : MonoBehaviour
{
	public GameObject[] items;
	public Transform[] spawnTransforms;
	public GameObject bomb;
	public GameObject star;
	public GameObject clock;

	private float complexityValue;
	private int spawnedCounter;

	void Start()
	{
		complexityValue = 0;
		spawnedCounter = 0;
	}

	private void OnEnable()
	{
		StartCoroutine(SpawnLoop());
		StartCoroutine(ChangeComplexy());
	}

	private void OnDisable()
	{
		StopAllCoroutines();
	}

	IEnumerator SpawnLoop()
	{
		yield return new WaitForSeconds(RandomValue(0.5f, 1));

		while (true)
		{
			// The int overload rolls 0..3, so clock and star each get one chance in four and bomb
			// gets two; special objects never use the last two spawn points.
			if (spawnedCounter > 0 && spawnedCounter % 10 == 0)
			{
				switch (RandomValue(0, 4))
				{
					case 0:
						CreateObject(Instantiate(clock), spawnTransforms.Length - 2);
						break;
					case 1:
						CreateObject(Instantiate(star), spawnTransforms.Length - 2);
						break;

					default:
						CreateObject(Instantiate(bomb), spawnTransforms.Length - 2);
						break;
				}
			}
			else
			{
				CreateObject(Instantiate(items[RandomValue(0, items.Length)]), spawnTransforms.Length);
			}

			spawnedCounter++;
			// complexityValue reaches 0.5 after ten steps, narrowing the wait from 0.55–1.4 s to
			// 0.05–0.9 s.
			yield return new WaitForSeconds(RandomValue(0.55f, 1.4f) - complexityValue);
		}
	}
	void CreateObject(GameObject item, int maxSpawnTransforms)
	{
		int objectSpawnPoint = RandomValue(0, maxSpawnTransforms);

		item.transform.position = spawnTransforms[objectSpawnPoint].position;
		item.transform.parent = null;
		// The chosen spawn index is passed on as the item's direction value.
		item.GetComponent<ItemForceController>().currentDirectionValue = objectSpawnPoint;
	}

	IEnumerator ChangeComplexy()
	{
		yield return new WaitForSeconds(15);

		// Ten increases of 0.05, fifteen seconds apart and starting after fifteen seconds, after
		// which the loop ends.
		for (int i = 0; i < 10; i++)
		{
			complexityValue += 0.05f;
			yield return new WaitForSeconds(15);
		}
	}

	float RandomValue(float minValue, float maxValue)
	{
		return Random.Range(minValue, maxValue);
	}

	int RandomValue(int minValue, int maxValue)
	{
		return Random.Range(minValue, maxValue);
	}
}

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
			if (spawnedCounter > 0 && spawnedCounter % 10 == 0)
			{
				switch (RandomValue(0, 4))
				{
					case 0:
						GameObject _clock = Instantiate(clock);
						CreateObject(_clock, spawnTransforms.Length - 2);
						break;
					case 1:
						GameObject _star = Instantiate(star);
						CreateObject(_star, spawnTransforms.Length - 2);
						break;

					default:
						GameObject _bomb = Instantiate(bomb);
						CreateObject(_bomb, spawnTransforms.Length - 2);
						break;
				}
			}
			else
			{
				GameObject _item = Instantiate(items[RandomValue(0, items.Length)]);
				CreateObject(_item, spawnTransforms.Length);
			}

			spawnedCounter++;
			yield return new WaitForSeconds(RandomValue(0.55f, 1.4f) - complexityValue);
		}
	}
	void CreateObject(GameObject item, int maxSpawnTransforms)
	{
		int objectSpawnPoint = RandomValue(0, maxSpawnTransforms);

		item.transform.position = spawnTransforms[objectSpawnPoint].position;
		item.transform.parent = null;
		item.GetComponent<ItemForceController>().currentDirectionValue = objectSpawnPoint;
	}

	IEnumerator ChangeComplexy()
	{
		yield return new WaitForSeconds(15);

		for (int i = 0; i < 10; i++)
		{
			complexityValue += 0.05f;
			yield return new WaitForSeconds(15);
		}
	}

	float RandomValue(float minValue, float maxValue)
	{
		float rand = Random.Range(minValue, maxValue);

		return rand;
	}

	int RandomValue(int minValue, int maxValue)
	{
		int rand = Random.Range(minValue, maxValue);

		return rand;
	}
}

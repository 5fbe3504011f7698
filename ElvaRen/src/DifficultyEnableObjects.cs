/*
 * Enables each entry's objects when the difficulty value lies inside that entry's range and
 * disables them otherwise.
 */
using UnityEngine;


public class DifficultyEnableObjects : MonoBehaviour {
	
	public DifficultyEnableObjectsEntry[] entries;

	void OnSetDifficulty(Difficulty difficulty)
	{
		for(int i = 0; i < entries.Length; i++)
		{
			// Both bounds are inclusive: with min 1 and max 2, values 1 and 2 enable the objects
			// and 3 disables them.
			if(entries[i].minDifficulty <= difficulty.Value && entries[i].maxDifficulty >= difficulty.Value)
			{
				for(int j = 0; j < entries[i].gameObjects.Length; j++)
				{
					entries[i].gameObjects[j].SetActive(true);
				}
			}
			else
			{
				for(int j = 0; j < entries[i].gameObjects.Length; j++)
				{
					entries[i].gameObjects[j].SetActive(false);
				}
			}
		}
	}


}

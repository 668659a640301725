/*
 * Spawns a pooled object at the spawn point when a collider tagged Respawn enters this trigger,
 * picking the kind at random and unlocking types 3 and 4 as the score rises.
 */
using UnityEngine;

public class TreeInitialization : MonoBehaviour {

	public GameObject spawnPoint;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider obj)
	{
		if(obj.tag == "Respawn")
		{
			GameObject obj2 = null;
			// The integer Range excludes its upper bound, so rand is 0 to 3, each equally likely.
			int rand= Random.Range(0, 4);

			if(rand == 0)
			{
				obj2 = ObjectPoolerScript.current.GetPooledObjectType1();
			}
            if (rand == 1)
            {
                obj2 = ObjectPoolerScript.current.GetPooledObjectType2();
            }
            if (rand == 2)
            {
                // Below the threshold the slot falls back to an earlier kind: with rand 2, a score
                // of 20 gives type 1 and 21 gives type 3; with rand 3, type 4 appears from 50
                // points.
                if (ScoreManager.Score > 20)
                {
                    obj2 = ObjectPoolerScript.current.GetPooledObjectType3();
                }
                else
                {
                    obj2 = ObjectPoolerScript.current.GetPooledObjectType1();
                }
            }
            if (rand == 3)
            {
                if (ScoreManager.Score >= 50)
                {
                    obj2 = ObjectPoolerScript.current.GetPooledObjectType4();
                }
                else
                {
                    obj2 = ObjectPoolerScript.current.GetPooledObjectType2();
                }
            }


            // X and Z are fixed, and only the height follows the spawn point.
            obj2.transform.position = new Vector3(-6.03f, spawnPoint.transform.position.y, 11.7f);
			obj2.transform.rotation = spawnPoint.transform.rotation;
			obj2.SetActive(true);
		}
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NPC_Manager : MonoBehaviour
{
    public GameObject NPC;
    public float maxSpawnTime;
    public float minSpawnTime;
    public float spawnTime;

    public GameObject spawnedNPC;

    public bool[] spawnedPos;//spot is true if there is an NPC occupying it
    ////      spawnedPos[spot] 
    //i.e[i j k l] where [i-l] cooresponds to the x coordinate of the npc

    // Start is called before the first frame update
    void Start()
    {
        // Fifteen slots cover every spawnX the NPC can pick, 0 to 13.
        spawnedPos = new bool[15];
        StartCoroutine(spawnNPC());


    }   
    //waits for a random time to spawn in an npc; an npc on an occupied spot is removed
    IEnumerator spawnNPC()
    {
        while (true) {
            //waits for random time between min and max spawn time
            spawnTime = Random.Range(minSpawnTime, maxSpawnTime);
            yield return new WaitForSeconds(spawnTime);

            //spawn npc
            spawnedNPC = Instantiate(NPC);

            // The new NPC already ran Awake inside Instantiate, so its spawnX is set here; a clash
            // destroys it instead of retrying, and slots are never cleared.
            if (spawnedPos[spawnedNPC.GetComponent<NPC>().spawnX] == true){
              Destroy(spawnedNPC);
            }
            else
            {
                spawnedPos[spawnedNPC.GetComponent<NPC>().spawnX] = true;
            }          
        }
    }


}

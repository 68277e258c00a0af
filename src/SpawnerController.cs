/*
 * Scatters copies of Spawned at random x/z points over the Terrain's scaled footprint, one unit
 * above its y. In round mode it spawns every RoundTime seconds while fewer than Limit objects are
 * tagged Enemy, growing the round size and scaling the round length each time. In WhenNone mode it
 * refills whenever no LootBox-tagged objects remain.
 */
using UnityEngine;

public class SpawnerController : MonoBehaviour
{
    public int SapawnedMul=1;
    public Transform Terrain;
    public GameObject Spawned;
    public float RoundTime = 10f;
    public float RoundMul = 1f;
    public bool ByRound = true;
    public int Limit=64;
    public int BaseNumOfSpawns;
    public bool WhenNone = false;
    private float Timer;
    // Start is called before the first frame update
    void Start()
    {
        if(WhenNone){
            if(GameObject.FindGameObjectsWithTag("LootBox").Length == 0)
            {SpawnObjects();}
        }else{
            SpawnObjects();
        }
    }

    // Update is called once per frame
    void Update()
    {
        Timer += Time.deltaTime;
        if(ByRound && Timer > RoundTime){
            // The timer restarts even when the cap blocks spawning, so the next check comes a full
            // RoundTime later.
            Timer = 0f;
            if(GameObject.FindGameObjectsWithTag("Enemy").Length < Limit)
            {
                SpawnObjects();
                // With RoundMul 0.9, rounds last 10, then 9, then 8.1 seconds.
                RoundTime *= RoundMul;
            }
        } else if(WhenNone){
            if(GameObject.FindGameObjectsWithTag("LootBox").Length == 0)
            {SpawnObjects();}
        }
    }

    void SpawnObjects(){
        int GenNow = BaseNumOfSpawns;
        if(GameObject.FindGameObjectsWithTag("Enemy").Length+BaseNumOfSpawns > Limit){
            // Near the cap, spawns only the remaining room: 60 enemies with Limit 64 gives
            // GenNow 4.
            GenNow = Limit-GameObject.FindGameObjectsWithTag("Enemy").Length;
        }else{
            // Growth applies to the next call: with a base of 2 and SapawnedMul 2, successive
            // rounds spawn 2, 4, 8 and so on.
            BaseNumOfSpawns*=SapawnedMul;
        }
        // Capping the base at Limit and resetting the multiplier to 1 stops further growth.
        if(BaseNumOfSpawns > Limit){
            BaseNumOfSpawns = Limit;
            SapawnedMul=1;
        }
        for(int ii = 0; ii<GenNow; ii++)
         {
            float randomX = Random.Range(Terrain.position.x - Terrain.localScale.x/2.0f, Terrain.position.x + Terrain.localScale.x/2.0f);
            float ypos = Terrain.position.y + 1;
            float randomZ = Random.Range(Terrain.position.z - Terrain.localScale.z/2.0f, Terrain.position.z + Terrain.localScale.z/2.0f);
            Vector3 t = new Vector3(randomX,ypos,randomZ);
            Instantiate(Spawned,t,Quaternion.identity);
        }
        
    }
}

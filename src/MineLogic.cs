using UnityEngine;



public class MineLogic : MonoBehaviour
{
    bool timerOn = true;
    float timer;
    public int ExplosionRadius=2;
    public float ExplosionTime=2f;
    float explosionTimer;
    float duration;

    // Start is called before the first frame update
    void Start()
    {
      // Lives 0.3 s past ExplosionTime, so with the default 2 s the enlarged blast shows for 0.3
      // s.
      duration = 0.3f+ExplosionTime;
      Debug.Log(duration);
    }

    // Update is called once per frame
    void Update()
    {
      explosionTimer += Time.deltaTime;
      if(explosionTimer > ExplosionTime){
        this.transform.localScale = new Vector3(10, 10, 10);
      }
      timer += Time.deltaTime;
      if(timer > duration){
          Destroy(this.gameObject);
      }
    }
}

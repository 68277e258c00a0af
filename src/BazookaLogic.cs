using UnityEngine;



public class BazookaLogic : MonoBehaviour
{
    public int ExplosionRadius=5; 
    public int damage=10; 
    bool timerOn = false;
    float timer;
    public float ExplosionTime;
    float duration;

      SphereCollider coll; 

      void Start()
      {
        // Lifetime scales with the first frame's delta: 0.02 s times ExplosionTime 50 gives about
        // 1 s.
        duration = Time.deltaTime*ExplosionTime;
        coll = GetComponent<SphereCollider>();
      }

      void Update(){
        if(timerOn){
            timer += Time.deltaTime;
            if(timer > duration){
                Destroy(this.gameObject);
            }
        }
      }

      /// <summary>
      /// On first hitting a wall or enemy, the collider grows ExplosionRadius times, the rocket stops and
      /// the removal timer starts.
      /// </summary>
      private void OnCollisionEnter(Collision collision) {
        if(!timerOn && (collision.gameObject.tag=="Wall" || collision.gameObject.tag=="Enemy")){
          Debug.Log(coll.radius);
          coll.radius = coll.radius*ExplosionRadius;
          Debug.Log(coll.radius);
          GetComponent<Rigidbody>().velocity = Vector3.zero;
          timerOn = true;
        }
      }
}

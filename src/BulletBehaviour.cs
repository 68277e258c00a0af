/*
 * Records any collision, then on the next Update spawns the explosion prefab two units behind the
 * bullet and destroys the bullet.
 */
using UnityEngine;

public class BulletBehaviour : MonoBehaviour
{
    public GameObject explosion;
    public int damage = 10;
    bool collided = false;
    // Update is called once per frame
    void Update()
    {
          if(collided){
            Instantiate(explosion,transform.position + -transform.forward*2,Quaternion.identity);
            Destroy(this.gameObject);
          }
    }

    private void OnCollisionEnter(Collision collision) {
       
        collided = true;
    }
}

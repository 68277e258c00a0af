/*
 * Fires by WeaponId when Fire1 is pressed: 1 fires a spread of Trabuco pellets, 2 fires one
 * Bazooka rocket and 3 drops a mine. Any other id, including the default 0, fires nothing.
 * PickUpItems sets the id on pickup.
 */
using UnityEngine;

public class PlayerWeaponHandle : MonoBehaviour
{

    public float BazookaBulletSpeed = 10f;
    public float TrabucoBulletSpeed = 10f;

    public Rigidbody BazookaBullet;
    public Rigidbody MineBomb;
    public Rigidbody TrabucoBullet;

    public int TotalTrabucoPellets = 10;
    public float spreadFactor = 0.01f;
    public int WeaponId;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetButtonDown("Fire1"))
        {
            switch (WeaponId)
            {
                
                case 1:
                    TrabucoHandle();
                    Debug.Log("Trabuco");
                    break;
                case 2:
                    BazookaHandle();
                    Debug.Log("Bazooka");
                    break;
                case 3:
                    MineHandle();
                    Debug.Log("MineHandle");
                    break;
                default:
                    break;
            }
        }
    }
    void BazookaHandle(){
      Rigidbody clone;
        // The rocket spawns two units behind and 1.25 units up, then flies along -forward, the
        // direction the player treats as forward when moving.
        clone = Instantiate(BazookaBullet,transform.position - transform.forward * 2 + transform.up*1.25f,transform.rotation);
        clone.velocity = -transform.forward * BazookaBulletSpeed;
    }
    void MineHandle(){
        Instantiate(MineBomb,transform.position - transform.forward * 2 ,Quaternion.identity);
        
    }
    void TrabucoHandle(){
        for(int ii = 0; ii < TotalTrabucoPellets; ii++)
        {
            Quaternion spreadRotation = transform.rotation;
            // These changes to raw quaternion components only alter each pellet's spawned
            // orientation. Its velocity comes from direction below.
            spreadRotation.y += Random.Range(-spreadFactor,spreadFactor);
            spreadRotation.x += Random.Range(-spreadFactor,spreadFactor);
            // Each pellet subtracts its own random offset, up to spreadFactor per axis, from
            // -forward. With spreadFactor 0.01, each component shifts by at most 0.01, so every
            // pellet flies nearly straight at about TrabucoBulletSpeed.
            Vector3 direction = -transform.forward-new Vector3(Random.Range(-spreadFactor,spreadFactor),Random.Range(-spreadFactor,spreadFactor),Random.Range(-spreadFactor,spreadFactor));
            Rigidbody clone;
            clone = Instantiate(TrabucoBullet,transform.position+ transform.up,spreadRotation);
            clone.velocity = direction * TrabucoBulletSpeed;
        }
    }
}

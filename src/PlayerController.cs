/*
 * Drives the player through a CharacterController. Mouse X accumulates into a yaw that sets the
 * body's rotation, axis input moves along the negated right and forward vectors, and a manual
 * vertical velocity applies gravity. Space starts a coroutine that spawns the KatanaAttack prefab
 * after half a second. Objects tagged BulletEnemy pass their BulletBehaviour damage to
 * PlayerHealthBar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speed = 10.0f;
    float gravity = 10.0f;
    public float turnSpeed = 5.0f;
    public Vector2 turn;
    public int health = 100;

    public Rigidbody KatanaAttack;
    public float horizontal=0;
    public float vertical=0;
    public CharacterController player;
    Vector3 velocity;
    PlayerHealthBar HealthBar;
    Animator mAnimator;
    public AudioSource audioData;
    public AudioClip clip;
    // Start is called before the first frame update
    void Start()
    {
        
        mAnimator = GetComponent<Animator>();
        player = GetComponent<CharacterController>();
        HealthBar = GetComponent<PlayerHealthBar>();
        
    }

     void Awake()
     {
         // A Rigidbody must be on the same object. Freezing its rotation leaves orientation set
         // only by the yaw written in Update.
         GetComponent<Rigidbody>().freezeRotation = true;
         Cursor.lockState = CursorLockMode.Locked;

     }

    // Update is called once per frame
    void Update()
    {
      turn.x += Input.GetAxis("Mouse X") * turnSpeed;
      // Gravity builds up every frame and is zeroed only after the move, when isGrounded reports
      // contact. Each frame therefore still pushes down slightly.
      velocity.y -= gravity * Time.deltaTime;
      
      horizontal = Input.GetAxisRaw("Horizontal");
      vertical = Input.GetAxisRaw("Vertical");

      Vector3 direction = new Vector3(horizontal,0,vertical).normalized;
      transform.rotation = Quaternion.Euler(0,turn.x,0);
      // Raw axes are -1, 0 or 1, so the normalized magnitude is 0 or 1. This test only asks
      // whether any movement input is held.
      if(direction.magnitude >= 0.1f)
      {
        Vector3 moveDir = -transform.right * horizontal + -transform.forward * vertical ;
        player.Move(moveDir * speed * Time.deltaTime);
        mAnimator.SetBool("Walk", true);
        audioData.mute = false;
      }else
        {
            mAnimator.SetBool("Walk", false);
            audioData.mute = true;
        }

        player.Move(velocity * Time.deltaTime );

      if(Input.GetKeyDown("space")){
        KatanaHit();
      }
      if(player.isGrounded){
        velocity.y = 0;
      }
    }

    private void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag == "Enemy"){
        }else if(collision.gameObject.tag == "BulletEnemy"){
            Debug.Log("Taking bullet damage");
            int dmg = collision.gameObject.GetComponent<BulletBehaviour>().damage;
            HealthBar.TakeDamage(dmg);
        }
    }
    void KatanaHit(){
        
        mAnimator.SetBool("Attack", true);
        StartCoroutine(KatanaHitRoutine());
    }
     IEnumerator KatanaHitRoutine(){
          // WaitForSecondsRealtime ignores Time.timeScale, so both half-second waits run in real
          // time.
          yield return new WaitForSecondsRealtime(0.5f);
          // The hit spawns two units along -forward, the same direction the player moves when
          // pressing forward.
          Instantiate(KatanaAttack,transform.position + -transform.forward*2,Quaternion.identity);
          yield return new WaitForSecondsRealtime(0.5f);
          mAnimator.SetBool("Attack", false);
     } 
}

/*
 * Runs an enemy's behaviour each frame from two physics sphere checks against the player layer.
 * Outside sight range it patrols to random ground-checked points, and inside sight range it chases
 * the player with its NavMeshAgent. Inside both ranges it stops, faces the player and fires a
 * projectile, and ResetAttack rearms it after timeBetweenAttacks. Animator Walk/Idle/Shoot flags
 * follow agent speed and attacks. Damage arrives through TakeDamage from Bullet, Katana or
 * MineBomb collisions or from other scripts, and the object is destroyed half a second after
 * health reaches zero.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAiTutorial : MonoBehaviour
{
    
    public int health;
    public NavMeshAgent agent;
    
    Transform player;
    Animator mAnimator;
    
    public LayerMask whatIsGround,whatIsPlayer;
    public AudioSource audioData;
    public AudioClip clip;
    
    //Patroling
    public Vector3 walkPoint;
    bool walkPointSet;
    public float walkPointRange;
    
    //attacking
    public float timeBetweenAttacks;
    bool alreadyAttacked;
    public GameObject projectile;
    public GameObject explosion;
    
    //states
    public float sightRange, attackRange;
    public bool playerInSightRange,playerInAttackRange;
    
    private void Awake() {
        // Needs an object named PlayerObj in the scene at Awake, and keeps its Transform for
        // chasing and aiming.
        player = GameObject.Find("PlayerObj").transform;
        mAnimator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        // The audio stays muted until TakeDamage first unmutes it.
        audioData.mute = true;
    }
    private void Update() {
        playerInSightRange = Physics.CheckSphere(transform.position,sightRange,whatIsPlayer);
        playerInAttackRange = Physics.CheckSphere(transform.position,attackRange,whatIsPlayer);
        // Any agent speed above 0.1 counts as walking. These flags are set before the state calls,
        // so a Shoot flag set in AttackPlayer later in the same frame wins for that frame.
        if(agent.velocity.magnitude > 1e-1){
            mAnimator.SetBool("Walk", true);
            mAnimator.SetBool("Idle", false);
            mAnimator.SetBool("Shoot", false);
        }else{
            mAnimator.SetBool("Walk", false);
            mAnimator.SetBool("Idle", true);
            mAnimator.SetBool("Shoot", false);
        }

        // The three tests cover every case except being in attack range but out of sight range; in
        // that case the enemy does nothing that frame.
        if(!playerInSightRange && !playerInAttackRange) Patroling();
        if(playerInSightRange && !playerInAttackRange) ChasePlayer();
        if(playerInAttackRange && playerInSightRange) AttackPlayer();
    }

    private void Patroling() {
        if(!walkPointSet) SearchWalkPoint();
        if(walkPointSet){
        
            agent.SetDestination(walkPoint);
        }
        // Within one unit of the target, the point is cleared so that the next patrol frame
        // searches for a new one.
        if((transform.position-walkPoint).magnitude<1){
            walkPointSet=false;
        }
    }

    private void SearchWalkPoint() {
        float randZ = Random.Range(-walkPointRange,walkPointRange);
        float randX = Random.Range(-walkPointRange,walkPointRange);
        walkPoint = new Vector3(transform.position.x+randX,transform.position.y,transform.position.z+randZ);  
        // A candidate is kept only if a 2-unit downward ray from it hits whatIsGround. Otherwise
        // the next patrol frame tries another random point.
        if(Physics.Raycast(walkPoint,-transform.up,2f,whatIsGround)) {
            walkPointSet=true;
        }
    }

    private void ChasePlayer() {
        agent.SetDestination(player.position);
    }

    private void AttackPlayer() {
        // Setting its own position as the destination halts the agent while it attacks.
        agent.SetDestination(transform.position);
        transform.LookAt(player);
        if(!alreadyAttacked){
            mAnimator.SetBool("Shoot", true);
            mAnimator.SetBool("Walk", false);
            mAnimator.SetBool("Idle", false);
            // The projectile spawns one unit forward and 1.4 units up, then is launched at 32
            // units per second along the enemy's facing.
            Rigidbody rb=Instantiate(projectile,transform.position + transform.forward + transform.up * 1.4f,transform.rotation).GetComponent<Rigidbody>();
            
            

            rb.velocity = transform.forward*32;
            alreadyAttacked = true;
            // alreadyAttacked limits firing to once per timeBetweenAttacks. Invoke clears it later
            // by calling ResetAttack.
            Invoke(nameof(ResetAttack),timeBetweenAttacks);

        }
    }
    private void ResetAttack(){
        alreadyAttacked=false;
        mAnimator.SetBool("Shoot", false);
        mAnimator.SetBool("Walk", false);
        mAnimator.SetBool("Idle", true);

    }
    public void TakeDamage(int damage){
        health-=damage;
        audioData.mute = false;
        Instantiate(explosion,transform.position,Quaternion.identity);
        
        if(health<=0){
            // Destruction is delayed by 0.5 seconds, and hits inside that window still run
            // TakeDamage and spawn explosions.
            Invoke(nameof(DestroyEnemy),0.5f);
        }

    }

    private void DestroyEnemy(){
        Destroy(gameObject);
    }


    private void OnDrawGizmosSelected() {
        Gizmos.color=Color.red;
        Gizmos.DrawWireSphere(transform.position,attackRange);
        Gizmos.color=Color.yellow;
        Gizmos.DrawWireSphere(transform.position,sightRange);
    }



    private void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag == "Bullet"){
            // Objects tagged Bullet must carry BazookaLogic, whose damage field is read here.
            // Katana hits deal a fixed 10 and mines deal 100.
            TakeDamage(collision.gameObject.GetComponent<BazookaLogic>().damage);
        }else if(collision.gameObject.tag == "Katana"){
            TakeDamage(10);
        }else if(collision.gameObject.tag == "MineBomb"){
            TakeDamage(100);
        }
    }
}

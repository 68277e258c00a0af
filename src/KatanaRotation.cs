/*
 * Turns the katana to follow horizontal mouse movement. After space is pressed it plays a swing: a
 * 0.6 second wait, then a yaw sweep up to 180 degrees, then a reset.
 */
using UnityEngine;

public class KatanaRotation : MonoBehaviour
{
    public float speed = 10.0f;
    public float turnSpeed = 5.0f;
    [SerializeField] 
    GameObject player;
    public Vector2 turn;
    float timer;
    float rotation;
    float wait;
    public float horizontal=0;
    public float vertical=0;
    float h;
    float v;
    bool swinging;
    

    // Start is called before the first frame update
    void Start()
    {
      player = GameObject.Find("PlayerObj");
      timer = 0f;
      rotation = 0;
    }

    // Update is called once per frame
    void Update()
    {
      turn.x += Input.GetAxis("Mouse X") * turnSpeed;
      horizontal = Input.GetAxisRaw("Horizontal");
      vertical = Input.GetAxisRaw("Vertical");


      if(Input.GetKeyDown("space")){
        swinging = true;
      }
      if(swinging){
        Swing();
        Debug.Log("timer" + timer.ToString());
      }
      // The swing angle is subtracted from the accumulated mouse yaw, so the sweep turns against
      // positive mouse turning, while z stays fixed at 90 degrees.
      transform.rotation = Quaternion.Euler( 0, -rotation + turn.x, 90);
    }
    void Swing(){
      timer += Time.deltaTime;

      // At 400 degrees per second the sweep takes about 0.45 seconds. The angle can overshoot 180
      // by one frame's step before the reset.
      if(timer > 0.6f){
        if(rotation < 180){
          rotation += Time.deltaTime * 400;
        }else{
          swinging = false;
          timer = 0;
          rotation = 0;
        }
      }
    }
}

/*
 * Destroys its object once accumulated frame time passes 0.1 seconds, so each spawned katana hit
 * lasts only briefly.
 */
using UnityEngine;

public class KatanaLogic : MonoBehaviour
{
    bool timerOn = true;
    float timer;
    float duration=0.1f;
    
    void Start()
    {
      Debug.Log(duration);
    }

    // Update is called once per frame
    void Update()
    {
      if(timerOn){
          timer += Time.deltaTime;
          if(timer > duration){
            Destroy(this.gameObject);
          }
        }
    }
}

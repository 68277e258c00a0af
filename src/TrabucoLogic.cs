/*
 * Gives each pellet a lifetime of DurationInSeconds. It removes the pellet on its first hit
 * against EnemyLayer or WallLayer, dealing damage first through EnemyAiTutorial.TakeDamage on an
 * enemy hit.
 */
using UnityEngine;

public class TrabucoLogic : MonoBehaviour
{
    const int EnemyLayer = 9;
    const int WallLayer = 6;

    public int damage = 10; 
    public float DurationInSeconds = 1;
    float timer;
    // Start is called before the first frame update
    void Start()
    {
        timer = 0;
    }

    private void OnCollisionEnter(Collision collision) {
        int otherLayer = collision.gameObject.layer;

        if (otherLayer == EnemyLayer || otherLayer == WallLayer)
        {
            if (otherLayer == EnemyLayer)
            {
                // Objects on EnemyLayer are expected to carry EnemyAiTutorial, since its
                // TakeDamage is called on the result directly.
                EnemyAiTutorial enemy = collision.gameObject.GetComponent<EnemyAiTutorial>();
                enemy.TakeDamage(damage);
            }
            Destroy(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if(timer > DurationInSeconds)
        {
            Destroy(this.gameObject);
        }
    }
}

/*
 * Keeps the UI fill image in step with the player's health. Health read in Start becomes the
 * maximum, and each hit lowers health, clamps it at zero and sets the fill to health over maximum.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerHealthBar :  MonoBehaviour
{
    private int maxHealth;
    public PlayerController Player;
    [SerializeField]
    private Image healthSprite;
    // Start is called before the first frame update
    void Start()
    {
        maxHealth = Player.health;
        Debug.Log("maxHealth " + maxHealth.ToString());
    }
    public void TakeDamage(int dmg)
    {
        Debug.Log("Taking "+dmg.ToString()+" dmg");
        Player.health -= dmg;
        if(Player.health < 0){
            Player.health = 0;
        }
        Debug.Log("Player.health " + Player.health.ToString());
        Debug.Log("maxHealth " + maxHealth.ToString());

        // For example, 70 of 100 gives a fill of 0.7. The float cast prevents integer division
        // from producing 0.
        float newFillAmount = (float)Player.health/maxHealth;
        Debug.Log("newFillAmount " + newFillAmount.ToString());
        healthSprite.fillAmount = newFillAmount;
    }
}

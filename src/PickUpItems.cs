/*
 * Acts as a pickup that rolls a weapon id when it starts. When the player touches it, it shows a
 * weapon model on the player, writes the id into the player's PlayerWeaponHandle and removes
 * itself. PlayerWeaponHandle.Update then uses that id to decide what Fire1 shoots.
 */
using UnityEngine;

public class PickUpItems : MonoBehaviour
{
    [SerializeField] 
    GameObject player;
    int WeaponId;

    PlayerWeaponHandle playerWeapon;

    public GameObject RPGPrefab;
    public GameObject TrabukoPrefab;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("PlayerObj");
        // Random.Range with int arguments excludes the upper bound, so the id is 1, 2 or 3. These
        // match the three cases below and in PlayerWeaponHandle.
        WeaponId = Random.Range(1,4);
        // The handle is cached at start so that the collision handler can set WeaponId directly.
        playerWeapon = player.GetComponent<PlayerWeaponHandle>();
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag == "Player"){
            Transform weaponModel;
            // Every case looks up the same RPGPrfe/default child and enables its renderer, so the
            // id changes only the firing mode, not the shown model.
            switch(WeaponId)
            {    
                case 1:
                    weaponModel = collision.gameObject.transform.Find("RPGPrfe").Find("default");
                    if(weaponModel != null)
                    {
                        weaponModel.gameObject.GetComponent<Renderer>().enabled = true;
                    }
                    break;
                case 2:
                    weaponModel = collision.gameObject.transform.Find("RPGPrfe").Find("default");
                    if(weaponModel != null)
                    {
                        weaponModel.gameObject.GetComponent<Renderer>().enabled = true;
                    }
                    break;
                case 3:
                    weaponModel = collision.gameObject.transform.Find("RPGPrfe").Find("default");
                    if(weaponModel != null)
                    {
                        weaponModel.gameObject.GetComponent<Renderer>().enabled = true;
                    }
                    break;
            }
            playerWeapon.WeaponId = WeaponId;
            Debug.Log(playerWeapon.WeaponId);
            Destroy(this.gameObject);
        }
    }
}

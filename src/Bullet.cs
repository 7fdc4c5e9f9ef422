/*
 * Carries a fired shot forward each frame, removes it after BulletLife seconds, and on touching an
 * enemy hands its shooter and shot kind to Hp_System.InfectedHp.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float BulletSpeed;
    public float BulletDamage;
    public float BulletLife;
    public int PlayerNumber;
    bool ShotType;
    public int Player;
    public void Start()
    {
        Destroy(gameObject, BulletLife);
        // Start runs after PlayerController has set the tag on the new instance, so the tag is
        // already in place here; any other tag leaves ShotType false, the same as a kill shot.
        if(gameObject.tag == "KillBullet")
        {
            ShotType = false;
        }
        else if (gameObject.tag == "InfBullet")
        {
            ShotType = true;
        }
    }

    void Update()
    {
        transform.position = transform.position + transform.forward * BulletSpeed * Time.deltaTime;
    }

    public void OnTriggerEnter(Collider other)
    {
        
        if (other.tag == "Neutral" || other.tag == "Red" || other.tag == "Blue")
        {
            other.GetComponent<Hp_System>().InfectedHp(1, PlayerNumber, ShotType);
            Destroy(gameObject);
        }
    }


}

/*
 * Updates a player's life label and bar each frame and fires bullets from the left-trigger axis of
 * the controller matching its tag. A negative axis value fires an infection bullet in that
 * player's colour, and a positive one fires a kill bullet in a colour both players share. Each new
 * bullet gets its tag and PlayerNumber before its own Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public GameObject Bullet;
    public int Life;
    public Text Life_UI;
    public Slider LifeBar;

    /// <summary>
    /// Seconds since each player last fired; each timer is reset on a shot, and only the one
    /// matching the tag is used.
    /// </summary>
    float cont1;
    float cont2;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    { 
        Life_UI.text = gameObject.name + ": " + Life;
        LifeBar.value = Life;

        cont1 += Time.deltaTime;
        cont2 += Time.deltaTime;


        // A shot needs 0.3 seconds since the last one; the tag picks both the input axis and the
        // number stamped on the bullet.
        if (gameObject.tag == "Player1" && cont1 >= 0.3f)
        {
            if (Input.GetAxis("LeftTrigger1") < 0)
            {
                GameObject ThisBullet = Instantiate(Bullet, this.gameObject.transform.position, transform.rotation);
                ThisBullet.GetComponent<Renderer>().material.SetColor("_Color", new Color32(219, 56, 56, 255));
                // Bullet.Start reads this tag to set ShotType to an infection shot.
                ThisBullet.tag = "InfBullet";
                // Hp_System uses this number to decide which team a hit belongs to.
                ThisBullet.GetComponent<Bullet>().PlayerNumber = 1;
                cont1 = 0;
            }

            // The axis cannot be both below and above zero, so at most one bullet fires per frame.
            if (Input.GetAxis("LeftTrigger1") > 0)
            {
                GameObject ThisBullet = Instantiate(Bullet, this.gameObject.transform.position, transform.rotation);
                ThisBullet.GetComponent<Renderer>().material.SetColor("_Color", new Color32(82, 203, 83, 255));
                ThisBullet.tag = "KillBullet";
                ThisBullet.GetComponent<Bullet>().PlayerNumber = 1;
                cont1 = 0;
            }
        }

        if(gameObject.tag == "Player2" && cont2 >= 0.3f)
        {
            if (Input.GetAxis("LeftTrigger2") < 0)
            {
                GameObject ThisBullet = Instantiate(Bullet, this.gameObject.transform.position, transform.rotation);
                ThisBullet.GetComponent<Renderer>().material.SetColor("_Color", new Color32(56, 78, 219, 255));
                ThisBullet.tag = "InfBullet";
                ThisBullet.GetComponent<Bullet>().PlayerNumber = 2;
                cont2 = 0;
            }

            if (Input.GetAxis("LeftTrigger2") > 0)
            {
                GameObject ThisBullet = Instantiate(Bullet, this.gameObject.transform.position, transform.rotation);
                ThisBullet.GetComponent<Renderer>().material.SetColor("_Color", new Color32(82, 203, 83, 255));
                ThisBullet.tag = "KillBullet";
                ThisBullet.GetComponent<Bullet>().PlayerNumber = 2;
                cont2 = 0;
            }
        }
    }
}

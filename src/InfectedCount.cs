/*
 * Counts Red and Blue enemies by tag for both players' labels each frame. A player with none loses
 * one Life every 3 seconds; Red counts for Player 1 and Blue for Player 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfectedCount : MonoBehaviour
{
    public Text P1;
    public Text P2;

    int P1Num;
    int P2Num;

    GameObject Player1;
    GameObject Player2;

    float cont1;
    float cont2;
    void Start()
    {
        Player1 = GameObject.Find("Player1");
        Player2 = GameObject.Find("Player2");
    }

    // Update is called once per frame
    void Update()
    {
        P1Num = GameObject.FindGameObjectsWithTag("Red").Length;
        P2Num = GameObject.FindGameObjectsWithTag("Blue").Length;

        P1.text = "P1 infected: " + P1Num;
        P2.text = "P2 infected: " + P2Num;


        cont1 += Time.deltaTime;
        cont2 += Time.deltaTime;

        // The timers keep running while a player has infected enemies, so the first penalty after
        // losing the last one can come at once.
        if(P1Num <= 0 && cont1 >= 3f)
        {
            Player1.GetComponent<PlayerController>().Life --;
            cont1 = 0;
        }


        if (P2Num <= 0 && cont2 >= 3f)
        {
            Player2.GetComponent<PlayerController>().Life--;
            cont2 = 0;
        }
    }
}

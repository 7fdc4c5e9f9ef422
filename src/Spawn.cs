/*
 * Places NeutralNumber random enemy prefabs in the play area at start, then keeps adding one more
 * at a time on a timer.
 */
using UnityEngine;

public class Spawn : MonoBehaviour
{
    public int NeutralNumber;
    public GameObject[] Enemies;
    public GameObject[] Neutrals;

    float Timer;
    void Start()
    {
        for (int i = 0; i < NeutralNumber; i++)
        {
            Vector3 Pos = new Vector3(Random.Range(-5, 31), 0.5f, Random.Range(-5, 24));
            Instantiate(Enemies[Random.Range(0, Enemies.Length)], Pos, transform.rotation);
        }
    }

    void Update()
    {
        Timer += Time.deltaTime;
        // The interval is drawn again every frame between 3 and 5 seconds and cut by one while
        // fewer Neutral enemies exist than NeutralNumber, so 4 becomes 3.
        float SpawnInterval = Random.Range(3f, 5f);
        Neutrals = GameObject.FindGameObjectsWithTag("Neutral");

        if(Neutrals.Length < NeutralNumber)
        {
            SpawnInterval--;
        }

        if (Timer > SpawnInterval)
        {
            Vector3 Pos = new Vector3(Random.Range(-5, 31), 0.5f, Random.Range(-5, 24));
            Instantiate(Enemies[Random.Range(0, Enemies.Length)], Pos, transform.rotation);
            Timer = 0;
        }
    }
}

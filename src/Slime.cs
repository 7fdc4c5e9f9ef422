/*
 * Grows a slime from half scale toward full size. When Hp_System destroys it at full size, it
 * first splits into copies at each spawn point with the same team tag.
 */
using System.Collections.Generic;
using UnityEngine;

public class Slime : MonoBehaviour
{
    public List<GameObject> PointsSpans;

    public GameObject SlimeTake;

    int SplitCount;
    void Start()
    {
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        if (transform.localScale.x >= 1)
        {
            transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
    }

    void Update()
    {
        if(transform.localScale.x <= 1)
        {
            // Grows by 0.04 per second, so going from 0.5 to 1 takes about 12.5 seconds; growth
            // stops just past 1.
            transform.localScale = new Vector3(transform.localScale.x + Time.deltaTime * 0.04f, transform.localScale.y + Time.deltaTime * 0.04f, transform.localScale.z + Time.deltaTime * 0.04f);
        }
    }

    public void SpawnSlimers(string tag)
    {
        // SplitCount ensures the split happens at most once.
        if (transform.localScale.x >= 1 && SplitCount == 0)
        {
            SplitCount++;
            for (int i = 0; i < PointsSpans.Count; i++)
            {
                GameObject Slimer = Instantiate(gameObject, PointsSpans[i].transform.position, this.transform.rotation);
                Slimer.tag = tag;
                // Copies start at half scale with 5 kill-shot health and must regrow to full size
                // before they can split in turn.
                Slimer.GetComponent<Hp_System>().HpInfected = 5;
                Slimer.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }
        }
    }
}

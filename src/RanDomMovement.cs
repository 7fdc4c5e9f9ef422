/*
 * Drifts an object toward a random nearby point and picks a new one every 1 to 5 seconds.
 */
using UnityEngine;

public class RanDomMovement : MonoBehaviour
{
    public float Speed;

    float MovementTime;
    Vector3 NewPos;
    void Start()
    {
        MovementTime = Random.Range(1f, 5f);
        MovementDir();
    }

    // Update is called once per frame
    void Update()
    {

        MovementTime -= Time.deltaTime;


        transform.position = Vector3.MoveTowards(transform.position, NewPos, Time.deltaTime * Speed);

        if (MovementTime <= 0)
        {
            MovementTime = Random.Range(1f, 5f);
            MovementDir();
        }
    }


    public void MovementDir()
    {
        // Each component comes from a separate onUnitSphere sample, so each axis offset lies
        // between -10 and 10 on its own and the target can also move up or down.
        NewPos = transform.position + new Vector3(Random.onUnitSphere.x * 10, Random.onUnitSphere.y * 10, Random.onUnitSphere.z * 10);
    }

}

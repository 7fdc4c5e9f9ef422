/*
 * Turns this object each frame to face the main camera, which is found once in Start.
 */
using UnityEngine;

public class LookToCamera : MonoBehaviour
{
    public GameObject Cam;
    void Start()
    {
        Cam = Camera.main.gameObject;
    }

    void Update()
    {
        transform.LookAt(Cam.transform.position);
    }
}

/*
 * Moves a player through its CharacterController from the movement axes of the controller matching
 * its tag, scaled by speed, and faces it along the separate rotate axes; height is pinned at 1
 * each frame.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float speed;
    private Vector3 MoveDir = Vector3.zero;
    private Vector3 RotateDir = Vector3.zero;

    CharacterController Control;
    void Start()
    {
        Control = GetComponent<CharacterController>();
    }

    void Update()
    {
        transform.position = new Vector3(transform.position.x, 1, transform.position.z);

        if (gameObject.tag == "Player1")
        {
            MoveDir = new Vector3(Input.GetAxis("Horizontal1"), 0, Input.GetAxis("Vertical1"));
            RotateDir = new Vector3(Input.GetAxis("RotateHorizontal1"), 0, Input.GetAxis("RotateVertical1"));
        }

        if (gameObject.tag == "Player2")
        {
            MoveDir = new Vector3(Input.GetAxis("Horizontal2"), 0, Input.GetAxis("Vertical2"));
            RotateDir = new Vector3(Input.GetAxis("RotateHorizontal2"), 0, Input.GetAxis("RotateVertical2"));
        }


        MoveDir *= speed;

        // A small downward pull, applied after scaling so it does not depend on speed.
        MoveDir.y -= Time.deltaTime;

        Control.Move(MoveDir * Time.deltaTime);

        // With the stick centred, the last facing is kept; LookRotation needs a non-zero
        // direction.
        if (RotateDir != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(RotateDir);
        }
    }
}

/*
 * Keeps the camera framing both players. While they are under 43 units apart, it eases toward a
 * point 10 units behind their midpoint, aims at that midpoint with a fixed 60-degree pitch and
 * scales the field of view with their distance. Farther apart, it eases back to a fixed wide view
 * with a field of view of 60.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    public GameObject Player1;
    public GameObject Player2;

    public float calculated;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 pos = new Vector3((Player1.transform.position.x + Player2.transform.position.x) / 2, transform.position.y, (Player1.transform.position.z + Player2.transform.position.z) / 2);

        float Distance = Vector3.Distance(Player1.transform.position, Player2.transform.position); //Obtenemos la distancia entre los 2 jugadores

        print(Distance);
        if (Distance < 43)
        {
            // Field of view grows in a straight line with distance and reaches 60, the wide-view
            // value, at 43 units; for example, 21.5 units gives 30.
            calculated = 60*Distance/43;


            print("1");
            pos = new Vector3((Player1.transform.position.x + Player2.transform.position.x) / 2, transform.position.y, ((Player1.transform.position.z + Player2.transform.position.z) / 2) - 10);

            gameObject.transform.position = Vector3.Lerp(transform.position, pos, 4f * Time.deltaTime);
            gameObject.transform.LookAt(new Vector3((Player1.transform.position.x + Player2.transform.position.x) / 2, (Player1.transform.position.y + Player2.transform.position.y) / 2, (Player1.transform.position.z + Player2.transform.position.z) / 2));
            transform.rotation = Quaternion.Euler(60, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
            // Once the view is 35 or narrower and the players are within 25 units, it stops
            // following the distance and holds its last value.
            if (gameObject.GetComponent<Camera>().fieldOfView > 35 || Distance > 25)
            {
                gameObject.GetComponent<Camera>().fieldOfView = calculated;
            }
        }

        else if (Distance >= 43)
        {
            print("2");
            gameObject.transform.position = Vector3.Lerp(transform.position, new Vector3(12.82f, 25.2f, -8.6f), 2f * Time.deltaTime);
            transform.rotation = Quaternion.Euler(new Vector3(61.83f, 0, 0));
            gameObject.GetComponent<Camera>().fieldOfView = 60;
        }
    }
}

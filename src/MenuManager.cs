/*
 * Maps controller and keyboard buttons to scene changes. Button 0 loads scene 1 from any scene but
 * GameScene, or from GameScene once the game-over panel shows. Button 2 or Escape quits outside
 * GameScene, and button 1 returns to scene 0 from the game-over panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public GameObject GameOverPanel;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetKeyDown(KeyCode.Joystick2Button0))
        {
            Scene scene = SceneManager.GetActiveScene();
            // GameOverPanel is read only in GameScene, so menu scenes may leave it unset.
            if(scene.name != "GameScene")
            {
                Play();
            }
            else if (GameOverPanel.activeSelf)
            {
                Play();
            }

            
        }

        else if (Input.GetKeyDown(KeyCode.Joystick1Button2) || Input.GetKeyDown(KeyCode.Joystick2Button2) || Input.GetKeyDown(KeyCode.Escape))
        {
            Scene scene = SceneManager.GetActiveScene();
            if (scene.name != "GameScene")
            {
                Exit();
            }
        }

        else if (Input.GetKeyDown(KeyCode.Joystick1Button1) || Input.GetKeyDown(KeyCode.Joystick2Button1))
        {
            if (SceneManager.GetActiveScene().name == "GameScene" && GameOverPanel.activeSelf)
            {
                SceneManager.LoadScene(0);
            }
        }
    }

    public void Exit()
    {
        Application.Quit();
    }


    public void Play()
    {
        SceneManager.LoadScene(1);
    }
}

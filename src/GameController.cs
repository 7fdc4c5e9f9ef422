/*
 * Watches both players' Life each frame. As soon as one reaches zero or less, it shows the
 * game-over panel tinted for the winner, names the winner, freezes time and deactivates both
 * players. Its two public methods load scene 0, or restore time and load scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public GameObject GameOverPanel;
    public GameObject Player1;
    public GameObject Player2;

    public Text Life_UI1;
    public Text Life_UI2;

    public Text FinalText;

    public Slider Bar1;
    public Slider Bar2;
    void Start()
    {
        // Resets the time scale, because a finished match leaves it at zero and loading a scene
        // does not restore it.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Player 1 is checked first, so if both fall in the same frame Player 2 is declared the
        // winner.
        if (Player1.GetComponent<PlayerController>().Life <= 0)
        {
            Life_UI1.text = "Player 1: " + Player1.GetComponent<PlayerController>().Life;
            FinalText.text = "¡Player 2 Wins!";
            Bar1.value = 0;
            Time.timeScale = 0;
            GameOverPanel.GetComponent<Image>().color = new Color32(86, 123, 183, 210);
            GameOverPanel.SetActive(true);
            Player1.SetActive(false);
            Player2.SetActive(false);

        }
        else if (Player2.GetComponent<PlayerController>().Life <= 0)
        {
            Life_UI2.text = "Player 2: " + Player2.GetComponent<PlayerController>().Life;
            FinalText.text = "¡Player 1 Wins!";
            Bar2.value = 0;
            Time.timeScale = 0;
            GameOverPanel.GetComponent<Image>().color = new Color32(183, 86, 86, 210);
            GameOverPanel.SetActive(true);
            Player1.SetActive(false);
            Player2.SetActive(false);
        }
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void ReplayGame()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }
}

/*
 * Menu controller. The number actions set both the shown count and MaxPlayer.MaxPlayerCount, which
 * StartManager compares against joined players in the race scene. Submit loads scene index 1 after
 * a one-second delay, so the last count chosen before the load is the one used.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class StartGame : MonoBehaviour
{
    public Text Num;

    public void OnSubmit(InputAction.CallbackContext context)
    {
        // Delayed by name through Invoke rather than loading at once.
        Invoke("PlayGame", 1);
    }

    public void Num1(InputAction.CallbackContext context)
    {
        Num.GetComponent<Text>().text = "1";
        MaxPlayer.MaxPlayerCount = 1;
    }
    public void Num2(InputAction.CallbackContext context)
    {
        Num.GetComponent<Text>().text = "2";
        MaxPlayer.MaxPlayerCount = 2;
    }
    public void Num3(InputAction.CallbackContext context)
    {
        Num.GetComponent<Text>().text = "3";
        MaxPlayer.MaxPlayerCount = 3;
    }
    public void Num4(InputAction.CallbackContext context)
    {
        Num.GetComponent<Text>().text = "4";
        MaxPlayer.MaxPlayerCount = 4;
    }
    public void Num5(InputAction.CallbackContext context)
    {
        Num.GetComponent<Text>().text = "5";
        MaxPlayer.MaxPlayerCount = 5;
    }
    public void Num6(InputAction.CallbackContext context)
    {
        Num.GetComponent<Text>().text = "6";
        MaxPlayer.MaxPlayerCount = 6;
    }

    public void PlayGame()
    {
        // Loads by build index, so the race scene must sit at index 1 in the build list.
        SceneManager.LoadScene(1);
    }
}

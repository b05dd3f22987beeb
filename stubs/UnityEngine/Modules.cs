// Stand-in for Unity's UI, Input System and SceneManagement: the members the scripts and the start call.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class RawImage : Behaviour
    {
    }
}

namespace UnityEngine.InputSystem
{
    public class PlayerInput : MonoBehaviour
    {
    }

    public class PlayerInputManager : MonoBehaviour
    {
        public GameObject playerPrefab;

        public int playerCount { get; private set; }

        public event Action<PlayerInput> onPlayerJoined;

        public PlayerInput JoinPlayer()
        {
            GameObject player = Instantiate(playerPrefab, playerPrefab.transform.position, playerPrefab.transform.rotation);
            playerCount++;
            var playerInput = player.GetComponent<PlayerInput>();
            onPlayerJoined?.Invoke(playerInput);
            return playerInput;
        }
    }

    public class InputAction
    {
        public struct CallbackContext
        {
            readonly object _value;

            // The host gives the control's value: a Vector2 for a stick, a float for an axis.
            public CallbackContext(object value)
            {
                _value = value;
            }

            public T ReadValue<T>() where T : struct => (T)_value;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            // Loads at the end of this frame; Unity's LoadScene completes in the next frame.
            Host.Later(0, 2, () => Host.Load(sceneBuildIndex));
        }
    }
}

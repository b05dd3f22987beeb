/*
 * Moves a human racer by applying rigidbody force along Hamster's forward and right axes, scaled
 * by the last Move input. It also manages two held items, a boost and a marble shot, each marked
 * by a bool and shown by a HUD RawImage. Item sets those flags and icons, and Input System
 * callbacks spend them. Count3 starts a countdown that Invoke chains one step per second through
 * Count2, Count1, Go and Done.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    public float Speed = 10;

    private Rigidbody _rb;

    public Transform Hamster;

    public bool SpeedItem;
    public bool ShotItem;

    public RawImage Marble;
    public RawImage Boost;

    public GameObject Proj;
    Rigidbody ProjRB;

    public Text Countdown;

    /// <summary>
    /// Hold the last stick value until the next callback, so force keeps applying until the action
    /// reports zero.
    /// </summary>
    float movementHorizontal;
    float movementVertical;
    // Start is called before the first frame update
    void Start()
    {
        _rb = GetComponent<Rigidbody>();
        ProjRB = Proj.GetComponent<Rigidbody>();

        Marble.enabled = false;
        Boost.enabled = false;
    }

    void FixedUpdate()
    {
        // While SlowDown has Speed at 0, this adds no force whatever the input.
        _rb.AddForce(Hamster.forward * Speed * movementVertical);
        _rb.AddForce(Hamster.right * Speed * movementHorizontal);
    }

    void Update()
    {
        
    }

    public void SlowDown()
    {
        Speed = 0;
        Invoke("NormalSpeed", 2);
    }

    public void SpeedUp()
    {
        Speed = 50;
        Invoke("NormalSpeed", 2);
    }

    public void NormalSpeed()
    {
        Speed = 10;
    }

    public void Shot()
    {
        // Reuses the single Proj object, moving it 4 units above Hamster before pushing it forward
        // with force 1000.
        Proj.transform.position = new Vector3(Hamster.position.x, Hamster.position.y + 4, Hamster.position.z);
        ProjRB.AddForce(Hamster.forward * 1000);

        ShotItem = false;
        Marble.enabled = false;
    }

    public void OnMove(InputAction.CallbackContext context)
    {
        movementHorizontal = context.ReadValue<Vector2>().x;
        movementVertical = context.ReadValue<Vector2>().y;
    }

    public void OnShoot(InputAction.CallbackContext context)
    {
        if (ShotItem)
        {
            // Schedules Shot by name instead of calling it directly; ShotItem stays true until
            // Shot runs.
            Invoke("Shot", 0);
        }
    }

    public void OnItem(InputAction.CallbackContext context)
    {
        // Uses the same boost values as SpeedUp, but also spends the held item and hides its icon.
        if (SpeedItem)
        {
            Speed = 50;
            SpeedItem = false;
            Boost.enabled = false; 
            Invoke("NormalSpeed", 2);
        }
    }

    public void SetBoost()
    {
        Boost.enabled = true;
    }

    public void SetMarble()
    {
        Marble.enabled = true;
    }

    public void Count3()
    {
        // Countdown is already a Text; GetComponent fetches the Text on the same object.
        Countdown.GetComponent<Text>().text = "3";
        Invoke("Count2", 1);
    }

    public void Count2()
    {
        Countdown.GetComponent<Text>().text = "2";
        Invoke("Count1", 1);
    }

    public void Count1()
    {
        Countdown.GetComponent<Text>().text = "1";
        Invoke("Go", 1);
    }

    public void Go()
    {
        Countdown.GetComponent<Text>().text = "GO!";
        Invoke("Done", 1);
    }

    public void Done()
    {
        Countdown.GetComponent<Text>().text = "";
    }
}

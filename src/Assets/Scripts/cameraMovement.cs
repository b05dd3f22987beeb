/*
 * Spins this transform about Y at the last Camera input value times 100 degrees per second.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class cameraMovement : MonoBehaviour
{
    private float speed = 100;
    private float _cameraRotation;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, _cameraRotation, 0) * Time.deltaTime * speed);
    }

    public void OnCamera(InputAction.CallbackContext context)
    {
        // The value is held until the next callback, so rotation continues until the input reports
        // zero.
        _cameraRotation = context.ReadValue<float>();
    }
}

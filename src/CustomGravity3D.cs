/*
 * Replaces built-in gravity on a Rigidbody with a per-object scaled pull along world down. The
 * base strength comes from the shared static globalGravity.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CustomGravity3D : MonoBehaviour
{
    private Rigidbody m_rb;

    public float gravityScale = 1f;
    public static float globalGravity = -9.81f;

    private void OnEnable()
    {
        m_rb = GetComponent<Rigidbody>();
        m_rb.useGravity = false;
    }
    
    private void FixedUpdate()
    {
        // Acceleration mode ignores mass, so a gravityScale of 2 gives -19.62 units/s² on any
        // body, whatever its weight.
        var gravity = globalGravity * gravityScale * Vector3.up;
        m_rb.AddForce(gravity, ForceMode.Acceleration);
    }
}

/*
 * Drives a Rigidbody wheel with the up and down arrows by adding torque about its local x axis.
 * The resulting spin is fed into a material's _MotionAmount property so a shader can show the
 * motion.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    private Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises the angular speed cap so steady acceleration keeps the wheel spinning faster.
        m_Rigidbody.maxAngularVelocity = 100;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        else if (Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);

        // Scaled down by 100 and clamped to ±0.25 below; for example, -30 rad/s gives 0.3, which
        // is sent as 0.25.
        var angularVel = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(angularVel, -0.25f, 0.25f));
    }

    static class Uniforms
    {
        /// <summary>
        /// The property ID is computed once rather than looking the name up every frame.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}

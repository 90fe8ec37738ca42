// Stand-in for the 2D character controller asset that Box2DCtr drives: Move sets the body's
// horizontal velocity and, for a jump, pushes it up.
using UnityEngine;

public class CharacterController2D : MonoBehaviour
{
    /// <summary>The upward force of a jump.</summary>
    public float JumpForce = 400f;

    Rigidbody2D body;

    void Awake()
    {
        body = GetComponent<Rigidbody2D>();
    }

    public void Move(float move, bool crouch, bool jump)
    {
        body.velocity = new Vector2(move, body.velocity.y);
        if (jump)
        {
            body.AddForce(new Vector2(0f, JumpForce));
        }
    }
}

/*
 * Drives a physics cube from UI-style calls. Left, Right and SetZero set a horizontal direction
 * that FixedUpdate applies on each physics step, and Jump adds upward velocity only after a
 * collision has marked the cube grounded.
 */
using UnityEngine;

public class CubeCtrl : MonoBehaviour
{
    Rigidbody RIG;

    Vector2 MovePOS;

    public float JumpForce;

    public float MoveSpeed;

    bool isGround;

    // Start is called before the first frame update
    void Start()
    {
        RIG = GetComponent<Rigidbody>();
    }

    public void Left()
    {
        MovePOS = Vector2.left;
    }

    public void Right()
    {
        MovePOS = Vector2.right;
    }

    public void SetZero()
    {
        MovePOS = Vector2.zero;
    }


    //Jump
    public void Jump()
    {
        // Jump fires only when the cube is grounded and not rising. isGround then goes false until
        // OnCollisionEnter sees a contact while the cube is not moving upward.
        if (RIG.velocity.y <= 0 && isGround)
        {
            RIG.AddForce(Vector2.up * JumpForce, ForceMode.VelocityChange);
            isGround = !isGround;
        }
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// Each step shifts x by MovePOS.x * fixedDeltaTime * MoveSpeed, for example 1 * 0.02 * 5 = 0.1
    /// units, and keeps y and z.
    /// </summary>
    private void FixedUpdate()
    {
        //move on X
        RIG.MovePosition(new Vector3(
            transform.position.x + (MovePOS.x * Time.fixedDeltaTime * MoveSpeed), transform.position.y,transform.position.z)
            );
        if (RIG.velocity.y > 20)
        {
            Debug.Log("!!!");
        }
    }

    //checkIsGround
    private void OnCollisionEnter(Collision collision)
    {
        //Grounded
        if (RIG.velocity.y <= 0)
        {
            isGround = true;
        }
    }    
}

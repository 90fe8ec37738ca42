/*
 * Turns button-style calls into 2D character movement. Left, Right and ResetPos set a held
 * direction, Jump sets a one-shot flag, and FixedUpdate feeds both to the CharacterController2D on
 * the same object.
 */
using UnityEngine;

public class Box2DCtr : MonoBehaviour
{
    // Start is called before the first frame update

    void Start()
    {
        Rig = GetComponent<Rigidbody2D>();
        Controller2D = GetComponent<CharacterController2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Jump()
    {
        // A jump is accepted only when vertical velocity is exactly zero. Rig is assigned in
        // Start.
        if(Rig.velocity.y == 0)
        {
            ISJUMP = true;
        }
    }
    Vector2 MovePos = Vector2.zero;
    public void Right()
    {
        MovePos = Vector2.right;
    }
    public void Left()
    {
        MovePos = Vector2.left;
    }
    public void ResetPos()
    {
        MovePos = Vector2.zero;
    }
    private Rigidbody2D Rig;
    public float MoveSpeed;
    CharacterController2D Controller2D;
    bool ISJUMP;
    private void FixedUpdate()
    {
        //Move
        Controller2D.Move(MovePos.x * MoveSpeed * Time.fixedDeltaTime,false,ISJUMP);
        // Clearing the flag after one physics step makes each jump request count once. MovePos, by
        // contrast, persists until ResetPos.
        ISJUMP = false;
    }
}

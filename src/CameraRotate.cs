/*
 * Rotates this object by dragging. PhoneInput reacts to a single moving touch, and when ISTest is
 * set, TestInput also reacts to a held left mouse button. Both turn the Mouse X and Mouse Y axes
 * into yaw and pitch changes, first keeping the pitch inside a band.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour
{
    public float rotateSpeed = 66f;

    Ray Ray;
    RaycastHit hit;
    public bool ISTest;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(ISTest)
        {
            TestInput();
        }
        PhoneInput();
        
    }
    public void PhoneInput()
    {
        if(Input.touchCount == 1)
        {
            Ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Physics.Raycast(Ray, out hit);
            if (Input.touches[0].phase == TouchPhase.Moved)
            {
                var x = Input.GetAxis("Mouse X");
                var y = Input.GetAxis("Mouse Y");
                // A vertical drag changes pitch (x) and a horizontal drag changes yaw (y), scaled
                // by deltaTime and rotateSpeed. With rotateSpeed 66 and a 0.016 s frame, an axis
                // value of 1 turns about 1.06 degrees.
                var rotation = new Vector3(y * Time.deltaTime * rotateSpeed, -x * Time.deltaTime * rotateSpeed, 0);
                // eulerAngles.x is reported from 0 to 360, so pitching up 72 degrees reads as 288.
                // Values between 90 and 288 snap to 288, and values from 70 to 90 are pulled back
                // by 22 degrees, which keeps the pitch roughly between -72 and 70.
                if (transform.eulerAngles.x < 288 && transform.eulerAngles.x > 90)
                {
                    transform.eulerAngles = new Vector3(288, transform.eulerAngles.y, 0);
                }
                else if (transform.eulerAngles.x >= 70 && transform.eulerAngles.x < 288)
                {
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x - 22, transform.eulerAngles.y, 0);
                }
                // Subtracting makes a positive Mouse Y lower x and a positive Mouse X raise y.
                transform.eulerAngles -= rotation;
            }
        }
        
    }
    public void TestInput()
    {
        if (Input.GetMouseButton(0))
        {
            var x = Input.GetAxis("Mouse X");
            var y = Input.GetAxis("Mouse Y");
            var rotation = new Vector3(y * Time.deltaTime * rotateSpeed, -x * Time.deltaTime * rotateSpeed, 0);
            // This uses the same pitch band and snapping as PhoneInput.
            if (transform.eulerAngles.x < 288 && transform.eulerAngles.x > 90)
            {
                transform.eulerAngles = new Vector3(288, transform.eulerAngles.y, 0);
            }
            else if (transform.eulerAngles.x >= 70 && transform.eulerAngles.x < 288)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x - 22, transform.eulerAngles.y, 0);
            }
            transform.eulerAngles -= rotation;
        }
        if(Input.GetMouseButtonDown(0))
        {
            Ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Physics.Raycast(Ray, out hit);

        }
    }
}

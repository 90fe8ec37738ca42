// Stand-in for the Easy Touch Controls asset's ETCInput: the on-screen joystick's axes are the
// engine stand-in's input axes of the same name, which the host sets.
using UnityEngine;

public static class ETCInput
{
    public static float GetAxis(string axisName) => Input.GetAxis(axisName);
}

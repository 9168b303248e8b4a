/*
 * Sets one axis of a transform's world position or local Euler angles and leaves the other two;
 * the Vector3 is read, edited and assigned back because the property returns a copy of the struct.
 */
using UnityEngine;

public static class TransformExtension
{
    public static void SetPositionX(this Transform p_transform, float p_x)
    {
        Vector3 pos = p_transform.position;
        pos.x = p_x;
        p_transform.position = pos;
    }

    public static void SetPositionY(this Transform p_transform, float p_y)
    {
        Vector3 pos = p_transform.position;
        pos.y = p_y;
        p_transform.position = pos;
    }

    public static void SetLocalEulerAnglesZ(this Transform p_transform, float p_z)
    {
        Vector3 angles = p_transform.localEulerAngles;
        angles.z = p_z;
        p_transform.localEulerAngles = angles;
    }
}

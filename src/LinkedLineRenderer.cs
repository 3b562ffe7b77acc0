/*
 * Drives one tilted LineRenderer so its drawn length follows a world z distance. Init records
 * where the line starts in z and how far it reaches along z, and Render turns a z distance into a
 * length along the tilted line.
 */
using System;
using UnityEngine;

[Serializable]
public class LinkedLineRenderer
{

    public LineRenderer LR;

    [HideInInspector]
    public float Lenght;

    [HideInInspector]
    public float StartZ;

    public float End;

    public float LengthZ;

    private float angle;

    public void Init()
    {
        LR.SetPosition(1, Vector3.zero);
        StartZ = LR.transform.position.z;
        // Quaternion.Angle gives degrees; Mathf.Cos takes radians.
        angle = Mathf.Deg2Rad * Quaternion.Angle(LR.transform.rotation, Quaternion.identity);
        // Projects the line length onto z. For example, a 60 degree rotation with LengthZ 10 gives
        // Lenght 5, so End is StartZ + 5.
        Lenght = Mathf.Abs(Mathf.Cos(angle) * LengthZ);
        End = StartZ + Lenght;
    }

    public void Render(float distance)
    {
        float length = (distance - StartZ);
        // Dividing by the cosine turns z progress back into length along the line. With the 60
        // degree example, distance StartZ + 2.5 sets point 1 at z 5.
        LR.SetPosition(1, new Vector3(0, 0, Mathf.Abs(length / Mathf.Cos(angle))));
    }

    public void RenderMax()
    {
        LR.SetPosition(1, new Vector3(0, 0, LengthZ));
    }

    public void RenderMin()
    {

        LR.SetPosition(1, Vector3.zero);
    }
}

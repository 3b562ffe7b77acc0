/*
 * Each frame, reads the z position of the bike less Offset and updates its LinkedLineRenderers to
 * follow it. Pressing R reloads scene 0.
 */
using UnityEngine;

public class temp_LineRendererController : MonoBehaviour
{

    public LinkedLineRenderer[] LinkedLineRenderers;

    public float Offset;

    private Transform bike;

    private void Start()
    {
        foreach (LinkedLineRenderer t in LinkedLineRenderers)
        {
            t.Init();
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
            Application.LoadLevel(0);

        // Looks up the bike once and then skips drawing for that frame.
        if (bike == null)
        {
            bike = ((GSBike)(FindObjectOfType(typeof(GSBike)))).transform;
            return;
        }

        float current_position = bike.position.z - Offset;
        GetLineRendererByDistance(current_position);
    }

    private void GetLineRendererByDistance(float distance)
    {
        // Works through the array in order. Lines that end at or before distance are drawn in
        // full, and lines that start after it are drawn empty. The first line that contains
        // distance is drawn partly, and the loop then stops, so any later lines keep whatever they
        // showed before.
        for (int i = 0; i < LinkedLineRenderers.Length; i++)
        {
            if (LinkedLineRenderers[i].End > distance)
            {
                if (LinkedLineRenderers[i].StartZ <= distance)
                {
                    LinkedLineRenderers[i].Render(distance);
                    return;
                }
                else
                {
                    LinkedLineRenderers[i].RenderMin();
                }
            }
            else
            {
                LinkedLineRenderers[i].RenderMax();
            }
        }
    }
}

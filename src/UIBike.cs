/*
 * Shows a display-only copy of the selected bike under this object. On start and on every
 * "BikeChanged" message, it removes the previous model, clones the prefab for the named bike,
 * paints it, and strips the physics and gameplay components from the copy.
 */
using UnityEngine;
using System.Collections;

public class UIBike : MonoBehaviour 
{
    private GameObject bike;

	// Use this for initialization
	void Start() 
    {
        changeBike(GSApp.Bike);

	}
	
    protected void OnEnable()
    {
        Messenger<string>.AddListener("BikeChanged", changeBike);
    } 

    protected void OnDisable()
    {
        Messenger<string>.RemoveListener("BikeChanged", changeBike);
    }
    
    /// <summary>
    /// The old model is placed 10 units up and destroyed. The new one is parented here, placed 10
    /// units up and then moved to this object's position. Painting has to happen before GSBike is
    /// stripped, because the painter is reached through GSBike.
    /// </summary>
    private void changeBike(string bikeName)
    {
        Debug.Log("Change bike to " + bikeName);
        if (bike)
        {
            Transform trans = bike.transform;
            StartCoroutine(move(trans, trans.position,
                trans.position + Vector3.up * 10, 0.25f, true));
            bike = null;
        }

        GameObject bikePrefab = GSApp.GetBikeSource(bikeName).gameObject;
        GameObject newBike = ComponentUtils.Clone(bikePrefab);

        Transform t = newBike.transform;
        t.parent = transform;
        t.position = transform.position + Vector3.up * 10;
        t.localRotation = Quaternion.identity;

        StartCoroutine(move(t, t.position,
            transform.position, 0.25f, false));


        newBike.GetComponent<GSBike>().Painter.Paint(GSApp.GetPaintSource(bikeName));
        // remove unused components to optimize
        ComponentUtils.DestroyChildren<GSBike>(newBike);
        ComponentUtils.DestroyChildren<GSEngine>(newBike);
        ComponentUtils.DestroyChildren<Joint>(newBike);
        ComponentUtils.DestroyChildren<Rigidbody>(newBike);
        ComponentUtils.DestroyChildren<GSWheel>(newBike);
        ComponentUtils.DestroyChildren<ParticleEmitter>(newBike);

        bike = newBike;
    }

    /// <summary>
    /// Sets trans to its final position at once, destroys its object when destroy is true, then
    /// waits one frame.
    /// </summary>
    private IEnumerator move(Transform trans, Vector3 from, Vector3 to, float duration, bool destroy)
    {
        trans.position = to;

        if (destroy)
            Destroy(trans.gameObject);

        yield return 0;
    }
}

/*
 * Lets the player spin the main camera around a pivot. Initialize instantiates the pivot, records
 * its rotation and parents the camera to it, then LateUpdate turns the pivot each frame by a speed
 * taken from the first touch's horizontal drag, which decays toward zero. C_RotateToInitial, run
 * as a coroutine, stops the spin, eases the pivot back over ReturnTime seconds, detaches the
 * camera and destroys the pivot, so Initialize must run again before spinning resumes.
 */
using System.Collections;
using UnityEngine;

public class UICameraRotator : MonoBehaviour
{
    public Transform RotationPivot;
    public float RotationSpeed;
    public float ReturnTime;
    
    private Camera _camera;
    private Quaternion initialRotation;
    private bool isReady;
    
    private Transform rotationPivotInstance;
	
	public void Initialize(){
        _camera = Camera.mainCamera;
        isReady = true;
        rotationPivotInstance = (Transform)Instantiate(RotationPivot);
        initialRotation = rotationPivotInstance.transform.rotation;
        _camera.transform.parent = rotationPivotInstance;
    }
	
	void LateUpdate () {
        if (Input.touches.Length > 0)
        {
            Touch touch = Input.touches[0];
            // While touching, the drag replaces the current speed, so the spin follows the finger
            // directly.
            RotationSpeed = touch.deltaPosition.x;
        }

        // The speed is clamped to ±10 degrees per frame and then eased toward zero; at 60 fps it
        // keeps 95% each frame (1 - 3/60), so a flick has mostly faded within a second.
        RotationSpeed = Mathf.Clamp(RotationSpeed, -10, 10);
        RotationSpeed = Mathf.Lerp(RotationSpeed, 0, Time.deltaTime * 3);
        
        if (isReady && rotationPivotInstance)
        {
            // The angle is applied per frame and is not scaled by frame time.
            rotationPivotInstance.Rotate(Vector3.up, RotationSpeed);
        }
       
	}
    
    public IEnumerator C_RotateToInitial()
    {
        isReady = false;
        float time = 0;
        if (rotationPivotInstance)
        {
            Quaternion currentRotation = rotationPivotInstance.rotation;
            // Interpolates from the rotation at the start of the call; the last step stops short
            // of t = 1, so the exact target is set after the loop.
            while (time < ReturnTime)
            {
                rotationPivotInstance.rotation = Quaternion.Lerp(currentRotation, initialRotation, time / ReturnTime);
                time += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            rotationPivotInstance.rotation = initialRotation;
            // The camera is detached before the pivot is destroyed so the camera survives.
            _camera.transform.parent = null;
            Destroy(rotationPivotInstance.gameObject);
        }
    }
}

/*
 * Third-person camera for the object in Target. Start caches the target's Transform and Rigidbody
 * through ReassignTarget, which must be called again whenever Target changes. LateUpdate begins
 * following 0.05 seconds later. View 0 keeps the camera behind the target with smoothed yaw and
 * pulls it closer around obstacles, while CameraSwitch cycles through the fixed views in
 * cameraSwitchView.
 */
using UnityEngine;
using System.Collections;

public class FollowCamera : MonoBehaviour
{
public GameObject Target;
private Transform target;

public float smooth = 0.3f;
public float distance = 5.0f;
public float height = 1.0f;
public float Angle = 20f;

public LayerMask lineOfSightMask = 0;

private float yVelocity = 0.0F;
private float xVelocity = 0.0F;

public Transform[] cameraSwitchView;
/// <summary>
/// 0 means the follow view. A value n from 1 upward uses cameraSwitchView[n - 1].
/// </summary>
int Switch = 0;
private Rigidbody rb;
private float Speed;

bool play;
    
void Start()
{

    ReassignTarget();
    StartCoroutine(Delay());
   
}

public void ReassignTarget()
{
   target = Target.GetComponent<Transform>();
    rb = Target.GetComponent<Rigidbody>();
}

IEnumerator Delay()
{ 
  yield return new WaitForSeconds(0.05f);
  play = true;
}

void LateUpdate ()
{
    if (play)
    {
       // Field of view grows with Speed in km/h. For example, Speed 150 gives 75, clamped to 60..90.
       Speed = rb.velocity.magnitude * 3.6f;
       GetComponent<Camera>().fieldOfView = Mathf.Clamp(Speed / 10f + 60f, 60f, 90f);
        
       if(Switch == 0)
       {    
        float yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth); 
        float xAngle = Mathf.SmoothDampAngle(transform.eulerAngles.x, target.eulerAngles.x + Angle, ref xVelocity, smooth);
        transform.eulerAngles = new Vector3(Angle, yAngle, 0); 
        // direction points backwards from where the camera faces, so the camera sits distance
        // behind the target and height above it.
        Vector3 direction = transform.rotation * -Vector3.forward; 
        float adjustedDistance = AdjustLineOfSight(target.position + new Vector3(0, height, 0), direction);
        transform.position = target.position + new Vector3(0, height, 0) + (direction * adjustedDistance);
       
       }

       else
       {             
                transform.position = cameraSwitchView[Switch - 1].position;
                transform.rotation = Quaternion.Lerp(transform.rotation, cameraSwitchView[Switch - 1].rotation, Time.deltaTime * 5);                           
       }
    }

}

public void CameraSwitch()
    {
        Switch++;

        // With three views, Switch runs 0, 1, 2, 3 and then wraps back to 0.
        if (Switch > cameraSwitchView.Length)
        {
            Switch = 0;
        }
    }
    
float AdjustLineOfSight(Vector3 target, Vector3 direction)
    {
        RaycastHit hit;

        // The ray is cast from the raised target point toward the camera, so anything on
        // lineOfSightMask that lies between them pulls the camera in to the hit distance.
        if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))
		{
			return hit.distance;
		}
        else
        {
            return distance;
        }     
    }

}

/*
 * Keeps a wheel mesh seated on its WheelCollider and spinning with it. Update raycasts down from
 * the collider centre and places the mesh one radius above the hit, or at full suspension travel
 * when nothing is hit. It then builds the rotation from the steer angle and the accumulated spin.
 * For trailer wheels it also toggles a joint and brake, and strong sideways slip spawns
 * SlipPrefab.
 */
using UnityEngine;

[System.Serializable]
public class WheelAlignment : MonoBehaviour
{
	public ConfigurableJoint cfgJoint;
	public bool acoplado = false;
	public EngancheCamion engancheAcoplado;
	public WheelCollider CorrespondingCollider;
	public WheelCollider CorrespondingColliderRotation;
	
	public GameObject SlipPrefab;
	
	public float RotationValue;
	
	public virtual void  Start()
	{
		// Wheels that are not trailer wheels take their spin from their own collider.
		if(!acoplado)
		CorrespondingColliderRotation = CorrespondingCollider;
	}
	
	public virtual void  Update()
	{
		RaycastHit hit = new RaycastHit();
		
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint( CorrespondingCollider.center );
		
		if ( Physics.Raycast( ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius) )
		{
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}
		else
		{
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
		}
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0f);
		
		
		if (cfgJoint != null)
		{
			// Trailer hitched: axle motion locked, brake off; otherwise freed and the wheel braked at 1000.
			if(acoplado==true && engancheAcoplado.enganchado==true)
			{
				// Multiplying rpm by 6 converts revolutions per minute to degrees per second
				// (360/60), so RotationValue accumulates degrees.
				RotationValue += CorrespondingColliderRotation.rpm * 6 * Time.deltaTime;
				cfgJoint.zMotion = ConfigurableJointMotion.Locked;
				CorrespondingCollider.brakeTorque = 0;
			}
			else
			{
			RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
			cfgJoint.zMotion = ConfigurableJointMotion.Free;
			CorrespondingCollider.brakeTorque = 1000;
			}
		}
		else
		{
			RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
		}
		
		
		WheelHit wheelHit = new WheelHit();
		CorrespondingCollider.GetGroundHit(out wheelHit);
		// This fires every frame the slip stays above 1.5, so one skid can spawn many prefab
		// instances.
		if (Mathf.Abs(wheelHit.sidewaysSlip) > (1.50f))
		{
			if(SlipPrefab){
				Instantiate(SlipPrefab, wheelHit.point, Quaternion.identity);
			}
		}
	
	}
}

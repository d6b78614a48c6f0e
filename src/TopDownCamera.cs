/*
 * Follows a target from a fixed offset, easing toward a goal point each frame and leading a little
 * in the direction the target's controller reports.
 */
using UnityEngine;

public class TopDownCamera : MonoBehaviour {
    public Transform target;
    protected Transform _transform;
    /// <summary>
    /// The camera's scene position at Awake, added to the target's position as a fixed offset.
    /// </summary>
    protected Vector3 initialPos;
    protected ThirdPersonController controller;
    
    public float springFactor;
    public float velocityLookAhead = .5f;
    public float maxVelocityLookAhead = 2f;
    
    void Awake ()
    {
    	controller = target.GetComponent<ThirdPersonController>();
        _transform = this.transform;
        initialPos = _transform.position;
    }
	
	// Use this for initialization
	void Start () {
	}
	
	public Transform Target {
		get {
			return target;
		}
		// Assigning a target snaps the camera straight to the new goal instead of easing there.
		set {
			print(value);
			target = value;
			_transform.position = CalcGoalPosition();
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		Vector3 goalPosition = CalcGoalPosition();
		
		// With springFactor 6 at 60 fps, each frame closes about 10% of the remaining gap.
		_transform.position = Vector3.Lerp(_transform.position, goalPosition, Time.deltaTime * springFactor);
	}
	
	Vector3 CalcGoalPosition ()
	{
		if (!target)
			return transform.position;
		
		Vector3 position = (target.position + initialPos);
		if (controller && velocityLookAhead > 0) {
			Vector3 velocity = controller.GetDirection() * velocityLookAhead;
			// Caps the lead at maxVelocityLookAhead: a lead of length 5 is rescaled to length 2.
			if (velocity.sqrMagnitude > maxVelocityLookAhead * maxVelocityLookAhead) {
				velocity.Normalize();
				velocity *= maxVelocityLookAhead;
			}
			position = position + velocity;
		}
		
		return position;
	}
}

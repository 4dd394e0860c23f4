/*
 * Moves an object back and forth along one axis around an anchor point. Each frame while it is
 * enabled, Bounce recomputes both end targets from the anchor and range, then steps toward the
 * current one at floatSpeed. It reverses direction once the object comes within stopDistance of
 * that target.
 */
using UnityEngine;

public class Hover : MonoBehaviour {

	public enum Direction {Up,Down}
	public enum Orientation {Vertical,Horizontal}

	[Tooltip("Enable/Disable hovering")]
	public bool enable;
	[Tooltip("Select between Horizontal or Vertical hovering")]
	public Orientation orientation;
	[Tooltip("Range from the center of the Anchor Transform in world space units")]
	public float range;
	[Tooltip("Floating speed")]
	public float floatSpeed;
	[Tooltip("Stop distance from maximun range in world space units")]
	public float stopDistance;
	[Tooltip("Transfrom used for center anchorpoint")]
	public Transform anchorPoint;
	[Tooltip("Enable/Disable Debug Log current distance from maximun range")]
	public bool debugOn;

	private Vector2 targetVectorUp;
	private Vector2 targetVectorDown;
	/// <summary>
	/// Starts as Up, the enum's default value.
	/// </summary>
	private Direction direction;

	/// <summary>
	/// Recomputed every frame so a moving anchor is followed. With no anchor, one is made where the
	/// object stands, so the targets stay put.
	/// </summary>
	void UpdateAnchorPoint()
	{
		if(anchorPoint == null)
		{
			anchorPoint = new GameObject(name + " Anchor").transform;
			anchorPoint.position = transform.position;
		}

		// Only the chosen axis is offset, and the other coordinate copies the object's current
		// position. For example, vertical with anchor y 0 and range 2 gives targets (x, 2) and (x,
		// -2).
		this.targetVectorUp = new Vector2 (orientation == Orientation.Vertical ? transform.position.x : (anchorPoint.position.x + this.range),orientation == Orientation.Vertical ? anchorPoint.position.y + this.range : transform.position.y);
		this.targetVectorDown = new Vector2 (orientation == Orientation.Vertical ? transform.position.x : (anchorPoint.position.x - this.range),orientation == Orientation.Vertical ? anchorPoint.position.y - this.range : transform.position.y);
	}

	void Update()
	{
		if (gameObject.activeInHierarchy && enable) {
			Bounce ();
		}
	}

	void Bounce(){

		UpdateAnchorPoint ();

		if (direction == Direction.Up) {
			Move (direction);
			float distanceUp = Vector2.Distance (transform.position, this.targetVectorUp);
			if(debugOn)
			{
				Debug.Log("Up distance: " + distanceUp);
			}
			// stopDistance must be above zero. MoveTowards stops exactly on the target, so a
			// distance of 0 is never below a stopDistance of 0 and the direction would never flip.
			if (distanceUp < stopDistance) {
				this.direction = Direction.Down;
			}
		} else {
			Move (direction);
			float distanceDown = Vector2.Distance (transform.position, this.targetVectorDown);
			if(debugOn)
			{
				Debug.Log("Down distance: " + distanceDown);
			}
			if (distanceDown < stopDistance) {
				this.direction = Direction.Up;
			}
		}
	}

	void Move(Direction direction){
		// Moves at most floatSpeed * deltaTime along the active axis per frame, so speed is in
		// world units per second whatever the frame rate.
		transform.position = new Vector2 (orientation == Orientation.Vertical ? transform.position.x : 	Mathf.MoveTowards (transform.position.x, MoveVector (direction).x, Time.deltaTime * floatSpeed),
			                             	orientation == Orientation.Vertical ? Mathf.MoveTowards (transform.position.y, MoveVector (direction).y, Time.deltaTime * floatSpeed) : transform.position.y);
	}

	Vector2 MoveVector(Direction direction){
		return direction == Direction.Up ? this.targetVectorUp : this.targetVectorDown;
	}
}

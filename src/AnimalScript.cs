/*
 * Moves an animal inside a rectangle given by two corner transforms. Reset stores the corners and
 * starts the Walk coroutine. Each frame, Walk picks a heading, turns the body toward it and moves
 * the root toward the head transform. A heading comes from a random table, from a point given to
 * LockPos, or points at the world origin once the head leaves the rectangle. The body's rotation
 * also picks turn sprites, flips the image and feeds the Animator, and subclasses react to arrival
 * by overriding reachedTarget.
 */
using System.Collections;
using UnityEngine;
public class AnimalScript : MonoBehaviour
{
	public bool showLog = false;
	public Transform ttttt;
	[SerializeField]
    private Transform myHead;
    [SerializeField]
    private Transform myBody;
    [SerializeField]
    private Transform myShadow;
    [SerializeField]
    private float movementSpeed;
    [SerializeField]
    private float rotateSpeed;
    [SerializeField]
    private float updateTargetRate;
    [SerializeField]
    protected Animator Anim;

    protected Transform topLeft,bottomRight;
    /// <summary>
    /// Candidate headings in the body's local space, all with y of zero or more. Walk uses the sign
    /// of x to choose whether the new angle is subtracted from or added to the current rotation.
    /// </summary>
    private Vector2[] targetsCoordinations = new Vector2[]{
        new Vector2 (-1, 0),
        new Vector2 (-0.5f, 0.5f),
        new Vector2 (0,   1),
        new Vector2 (0.5f, 0.5f),
        new Vector2 (1,  0)
    };
    /// <summary>
    /// Indexed by rotation angle times 0.11, so 0 to 180 degrees map to entries 0 to 19; for
    /// example, 90 degrees gives index 9 and 180 gives 19.
    /// </summary>
    [SerializeField]
    private Sprite[] turnSprites = new Sprite[20];
    protected SpriteRenderer myImage;
    [SerializeField]
    private float targetDetictionRang = 0.5f;
    public bool goingToLockedTarget = false;
    protected Vector2 lockedTargetPos;

    protected AnimalState MyState;
    /// <summary>
    /// The setter also pushes the state as a float to the Animator's "state" parameter, so code
    /// should assign through this property rather than the backing field.
    /// </summary>
    protected AnimalState myState
    {
        get{
            return MyState;
        }
        set
        {
            MyState = value;
            Anim.SetFloat("state", (float)value);
        }
    }

    protected Vector2 targetPos;
    protected float rotationAngle;
    protected float rotationValue;
    /// <summary>
    /// Headings snap to multiples of 45. The value 360 is included so angles near it round up, and
    /// Walk then reduces 360 to 0 with a modulo.
    /// </summary>
    private int[] possibleAngles = new int[]{ 0, 45, 90, 135, 180, 225, 270, 315, 360 };
    protected float elapsedTime = 5;

    protected float rotaionSens = 1;
    protected float speedScale = 1, distanceTagerRemain;
    protected bool newRotationTarget;
    protected bool outOfArea = false;
    protected virtual void Awake()
    {
        myImage = Anim.GetComponent<SpriteRenderer>();
        // Starting above updateTargetRate lets Walk request a random heading on its first pass,
        // without waiting a full interval.
        elapsedTime = updateTargetRate + 1;
    }

    /// <summary>
    /// Subclasses call this to restart movement; it clears any locked target and starts a new Walk
    /// coroutine.
    /// </summary>
    protected void Reset(Transform topLeftExtrem, Transform bottomRightExtrem)
    {
        goingToLockedTarget = false;
        elapsedTime = updateTargetRate + 1;
        topLeft = topLeftExtrem;
        bottomRight = bottomRightExtrem;

        Anim.SetFloat("rotationSens", 10);
        StartCoroutine(Walk());
    }

    public void LockPos(Transform newTarget)
    {
        // A lock request is ignored while the animal is heading back into its area, so returning
        // to the area takes priority.
        if (!outOfArea)
        {
            goingToLockedTarget = true;
            lockedTargetPos = newTarget.position;
            // The starting distance is kept so Walk can detect overshoot when the distance begins
            // to grow again.
            distanceTagerRemain = Vector2.Distance(transform.position, lockedTargetPos);

            // converting the coordinates of the locked target from global space to the local space of the animal's body
            // to determine which direction this animal should go to reach to the target
            targetPos = myBody.InverseTransformPoint(lockedTargetPos).normalized;
            // x is negated here as in the other heading calculations, because Walk reads its sign
            // to decide the turn side.
            targetPos.x *= -1;
            newRotationTarget = true;
        }
    }

    /// <summary>
    /// Loops once per frame for as long as the state stays WALK; setting any other state through
    /// myState ends the coroutine after the current frame.
    /// </summary>
    protected IEnumerator Walk()
    {
		
        myState = AnimalState.WALK;
        while (myState == AnimalState.WALK)
        {
            // Leaving the area is only acted on once the body has finished its current turn
            // (within 1 degree of rotationAngle). The new heading then points at the world origin,
            // taken here as the inside of the area.
            if (Vector3.Distance(myBody.eulerAngles, new Vector3(0, 0, rotationAngle)) < 1 &&
                (myHead.position.x < topLeft.position.x ||
                    myHead.position.x > bottomRight.position.x ||
                    myHead.position.y > topLeft.position.y ||
                    myHead.position.y < bottomRight.position.y))
            {
                elapsedTime = 0;
                targetPos = myBody.InverseTransformPoint(Vector3.zero).normalized;
                targetPos.x *= -1;
                newRotationTarget = true;
                outOfArea = true;
            }
            else
            {
                outOfArea = false;

                if (goingToLockedTarget)
                {
                    // tmpAngle is the angle between the facing direction and the direction to the
                    // target. Inside the 40–50 or 80–100 degree bands the heading is recomputed,
                    // so the course is corrected during the walk.
                    float tmpAngle = Vector2.Angle(myHead.position - myBody.position, lockedTargetPos - (Vector2)myBody.position);
                    if ((tmpAngle > 40 && tmpAngle < 50) || (tmpAngle > 80 && tmpAngle < 100))
                    {
                        targetPos = myBody.InverseTransformPoint(lockedTargetPos).normalized;
                        targetPos.x *= -1;
                        newRotationTarget = true;
                    }
                    // && binds tighter than ||, so arrival means either being within the detection
                    // range, or moving away from the target since the last frame while it is still
                    // less than 90 degrees off the facing direction.
                    if (Vector2.Distance(transform.position, lockedTargetPos) < targetDetictionRang ||
                        Vector2.Distance(transform.position, lockedTargetPos) > distanceTagerRemain && tmpAngle < 90)
                    {
                        reachedTarget();
                    }
                    distanceTagerRemain = Vector2.Distance(transform.position, lockedTargetPos);
                }
                // requesting a new random position after some second
                // when the animal is turned to the main direction it should directly walk in otherwise it would stay ideal
                else if (Vector3.Distance(myBody.eulerAngles, new Vector3(0, 0, rotationAngle)) < 1 && elapsedTime >= updateTargetRate)
                {
                    elapsedTime = 0;
                    targetPos = targetsCoordinations[Random.Range(0, targetsCoordinations.Length)];
                    newRotationTarget = true;
                }
            }
            if (newRotationTarget)
            {
                // Worked example: the body at 350 degrees with a 30 degree offset and non-negative
                // x gives 380, which wraps to 20. SnapInt then gives 0, because 20 is closer to 0
                // than to 45.
                rotationAngle = Vector2.Angle(myHead.position - myBody.position, (Vector2)myBody.TransformPoint(targetPos) - (Vector2)myBody.position);
                if (targetPos.x < 0)
                {
                    rotationAngle = myBody.eulerAngles.z - rotationAngle;
                    if (rotationAngle < 0)
                        rotationAngle += 360;
                    rotaionSens = -1;
                }
                else
                {
                    rotationAngle = myBody.eulerAngles.z + rotationAngle;
                    if (rotationAngle > 360)
                        rotationAngle -= 360;
                    rotaionSens = 1;
                }
                rotationAngle = SnapInt(rotationAngle) % 360;

                newRotationTarget = false;
            }

            if (rotaionSens != 10)
            {
                rotationValue = rotaionSens * rotateSpeed * Time.deltaTime;

                // Both differences are folded past 180 so they measure the shorter way around. If
                // one more step would not bring the body closer, it snaps to the target angle
                // instead; for example, being 2 degrees off with a 5 degree step snaps, while
                // being 10 degrees off rotates.
                float preRotateDiff = Vector3.Distance(myBody.eulerAngles, new Vector3(0, 0, rotationAngle));
                if (preRotateDiff > 180)
                    preRotateDiff = 360 - preRotateDiff;

                float posRotateDiff = Vector3.Distance(myBody.eulerAngles, new Vector3(0, 0, rotationAngle - rotationValue));
                if (posRotateDiff > 180)
                    posRotateDiff = 360 - posRotateDiff;

                if (preRotateDiff < posRotateDiff)
                {
                    // The Animator runs only when the body is aligned; during a turn it is
                    // disabled so the turn sprites picked below stay visible.
                    Anim.enabled = true;
                    myBody.eulerAngles = new Vector3(0, 0, rotationAngle);
                    myShadow.eulerAngles = myBody.eulerAngles;
                    Anim.SetFloat("rotationSens", 10);
                }
                else
                {
                    Anim.enabled = false;
                    myBody.Rotate(0, 0, rotationValue);
                    myShadow.eulerAngles = myBody.eulerAngles;
                    if (myBody.eulerAngles.z < 180)
                    {
                        // Angles of 180 and above are mirrored (360 minus the angle) onto the same
                        // 0–19 sprite range, and empty slots keep the current sprite.
                        if (turnSprites[(int)(myBody.eulerAngles.z * 0.11f)] != null)
                            myImage.sprite = turnSprites[(int)(myBody.eulerAngles.z * 0.11f)];
                    }
                    else if (turnSprites[(int)((360 - myBody.eulerAngles.z) * 0.11f)] != null)
                        myImage.sprite = turnSprites[(int)((360 - myBody.eulerAngles.z) * 0.11f)];
                    Anim.SetFloat("rotationSens", rotaionSens);
                }
                // Flipping for angles strictly between 0 and 180 lets one set of sprites serve
                // both facing sides.
                if (myBody.eulerAngles.z > 0 && myBody.eulerAngles.z < 180)
                {
                    Anim.GetComponent<SpriteRenderer>().flipX = true;

                }
                else
                {
                    Anim.GetComponent<SpriteRenderer>().flipX = false;
                }
                Anim.SetFloat("direction", myBody.eulerAngles.z);
            }

			// Moving the root toward the head makes forward motion follow the body's rotation, at
			// movementSpeed times speedScale units per second.
			transform.position = Vector2.MoveTowards(transform.position, myHead.position, movementSpeed * speedScale * Time.deltaTime);

            // A zero wait resumes on the next frame, after which that frame's delta time is added
            // to the interval counter.
            yield return new WaitForSeconds(0);
            elapsedTime += Time.deltaTime;
        }
    }

    protected virtual void reachedTarget()
    {
        goingToLockedTarget = false;
    }

    /// <summary>
    /// The loop stops at the first entry greater than the value (or at the last index), and the
    /// closer of that entry and the one before it wins. Ties go to the lower entry. For example,
    /// 100 gives 90, 22.5 gives 0, and negative values return 0.
    /// </summary>
    private int SnapInt (float rotatation = 0)
    {
        // check the overal angle,where it belongs
        int i;
        for (i = 0; i < possibleAngles.Length - 1 && rotatation >= possibleAngles [i]; i++);

        if (i == 0) {
            return possibleAngles[i];
        } else if( i !=0 &&  possibleAngles[i] - rotatation < rotatation - possibleAngles[i - 1]){
            return possibleAngles[i];
        }
        else {
            return possibleAngles[i - 1];
        }

    }
}

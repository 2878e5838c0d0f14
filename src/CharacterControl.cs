/*
 * Moves the player toward a tapped or clicked world point with a CharacterController and reports
 * whether it is moving to LevelManager, which enemies read to decide whether they may move. Each
 * input sets a start position and a destination. Movement then follows the fixed direction from
 * start to destination until the player is within one unit of it in the x-z plane. Hits on
 * colliders tagged Boundary can cancel the move once the player stops getting closer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CharacterControl : MonoBehaviour
{
    public static CharacterControl instance = null;

    /// <summary>
    /// True when a destination was set since the last Boundary hit, so the first hit after a new
    /// input only records a position instead of stopping the player.
    /// </summary>
    bool clicked;

    [SerializeField]
    private int movementSpeed = 5;
    private CharacterController characterController;
    private Camera cameraScript;
    private Animator animator;

    Vector3 startPosition = new Vector3(0, 0, 0);
    Vector3 destination = new Vector3(0, 0, 0);
    Vector3 lastPosition = new Vector3(0, 0, 0);
    private bool canMove = true;

    private void Awake()
    {
        cameraScript = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        animator = GetComponent<Animator>();
        characterController = GetComponent<CharacterController>();
    }
    private void Start()
    {
        // The speed from GameManager replaces the serialized value.
        movementSpeed = GameManager.instance.GetPlayerSpeed();
        startPosition = transform.position;
        destination = transform.position;
        lastPosition = transform.position;
    }
    void Update()
    {
        //return if the game is paused
        if (GameManager.instance.Pause || EventSystem.current.IsPointerOverGameObject() || EventSystem.current.currentSelectedGameObject != null)
        {
            // Input over UI, or a selected UI element, also stops movement, so taps on buttons are
            // not turned into destinations.
            LevelManager.instance.setPlayerIsMoving(false);
            animator.SetBool("characterIsMoving", false);
            return;
        }

        //touch controls for android
        if (Input.touchCount == 1)
        {
            // While one finger stays down the destination is reset every frame, so dragging steers
            // the player.
            Vector2 touchPosition = Input.touches[0].position;
            startPosition = transform.position;
            destination = cameraScript.ScreenToWorldPoint(new Vector3(touchPosition.x, touchPosition.y, cameraScript.farClipPlane));
            canMove = true;
            clicked = true;
        }

        //mouse controls in Unity editor
        if (Input.GetMouseButtonDown(0))
        {
            startPosition = transform.position;
            destination = cameraScript.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, cameraScript.farClipPlane));
            canMove = true;
            clicked = true;
        }

        //move the character
        if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z),
                new Vector2(destination.x, destination.z))  > 1 && canMove)
        {
            // The direction comes from startPosition, not the current position, so it stays the
            // same between inputs even if the player is pushed aside.
            LevelManager.instance.setPlayerIsMoving(true);
            animator.SetBool("characterIsMoving", true);
            transform.LookAt(new Vector3(destination.x, transform.position.y, destination.z));
            // After facing the destination, the object is tilted 90 degrees about its local x
            // axis.
            transform.Rotate(new Vector3(90, 0, 0));
            // SimpleMove takes a speed in units per second and applies gravity itself, so no
            // frame-time scaling is done here.
            characterController.SimpleMove(Vector3.Normalize(destination - startPosition) * movementSpeed);
        }
        else
        {
            LevelManager.instance.setPlayerIsMoving(false);
            animator.SetBool("characterIsMoving", false);
        }
        
    }

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.collider.tag.Equals("Boundary"))
        {
            // Stops only when there is no progress since the previous Boundary hit: last hit 5
            // units from the destination and now 5.2 units gives 5.2 >= 5, so movement is
            // cancelled.
            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z),
                new Vector2(destination.x, destination.z)) >= Vector2.Distance(new Vector2(lastPosition.x, lastPosition.z),
                new Vector2(destination.x, destination.z)) && !clicked)
            {
                canMove = false;
                LevelManager.instance.setPlayerIsMoving(false);
                animator.SetBool("characterIsMoving", false);
            }
            lastPosition = transform.position;
            clicked = false;
        }
    }

    internal void SetMovementSpeed(int speed)
    {
        movementSpeed = speed;
    }

    internal int GetMovementSpeed()
    {
        return movementSpeed;
    }
}

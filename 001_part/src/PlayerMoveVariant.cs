/*
 * Moves a player from two named input axes in one of three modes. Normal translates the transform
 * directly. Ball pushes the Rigidbody2D sideways and allows timed jumps. Paused ignores input.
 * GameController changes the mode from outside. Only SwitchMovementType also sets gravity and the
 * body's sleep state.
 */
using UnityEngine;

public class PlayerMoveVariant : MonoBehaviour
{
    public int playerNo;
    /// <summary>
    /// Axis names as configured in Unity's Input Manager.
    /// </summary>
    public string horAxis;
    public string verAxis;
    private Rigidbody2D rb;
    public float speed = 10f;
    public PlayerMovementState currState;

    //ball mechanic
    public float jumpCooldown;
    /// <summary>
    /// Starts at 0, so the first Ball frame drives it below zero and the first jump is allowed at
    /// once.
    /// </summary>
    private float jumpCooldownCurr;
    private float jumpHeight = 100f;

    // Start is called before the first frame update
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        rb.Sleep();
    }

    // Update is called once per frame
    void Update()
    {
        if (currState != PlayerMovementState.Paused)
            ApplyMovementType(RecieveInput());
    }

    Vector2 RecieveInput()
    {
        // Raw axes give -1, 0 or 1 for keys, with no smoothing.
        float xMove = Input.GetAxisRaw(horAxis);

        float yMove = Input.GetAxisRaw(verAxis);
        Vector2 movement = new Vector2(xMove, yMove);

        return movement;
    }

    /// <summary>
    /// Accepts capitalised or lowercase names; any other string leaves the state unchanged.
    /// </summary>
    public void SwitchMovementType(string MovementType)
    {
        switch (MovementType)
        {
            case "Paused":
            case "paused":
                currState = PlayerMovementState.Paused;
                break;
            case "Ball":
            case "ball":
                currState = PlayerMovementState.Ball;
                rb.gravityScale = 1;

                rb.WakeUp();
                break;
            case "Normal":
            case "normal":
                    currState = PlayerMovementState.Normal;
                    rb.gravityScale = 0;
                    rb.Sleep();
                break;
        }
    }

    void ApplyMovementType(Vector2 movement)
    {
        switch (currState)
        {
            case PlayerMovementState.Normal:
                // Multiplying by deltaTime makes speed units per second; diagonal input has length
                // about 1.41, so diagonals are faster.
                transform.Translate(movement * speed * Time.deltaTime); ///Go back to simple transform.translate 
                break;
            case PlayerMovementState.Ball:
                BallMovement();

                break;
            case PlayerMovementState.Paused:
            default:
                break;
        }
    }

    void StartBallMechanic()
    {
        jumpCooldownCurr = jumpCooldown;
    }
    void BallMovement()
    {
        //moves left and right like normal
        rb.AddForce(new Vector2(RecieveInput().x * speed, 0));

        jumpCooldownCurr -= Time.deltaTime;
        // A jump needs up input and an expired cooldown. With jumpCooldown 0.5 there is at most
        // one jump every half second.
        if (RecieveInput().y > 0 && jumpCooldownCurr < 0)
        {
            Debug.Log("Jumping");
            rb.AddForce(Vector2.up * jumpHeight);

            jumpCooldownCurr = jumpCooldown;
        }

        
    }

    public void ApplyBuffAOE() { }

    public void ApplyBuffSpeed() { }


    void OnCollision2DExit(Collision2D other)
    {
        if (other.gameObject.name == "Arena")
        {

        }
    }

    public int GetPlayerNo()
    {
        return playerNo;
    }
    public enum PlayerMovementState
    {
        Normal, Ball, Paused
    }
}

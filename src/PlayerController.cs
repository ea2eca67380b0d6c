/*
 * Steering sets horizontal speed in FixedUpdate. Update checks for ground, jumps on Space and
 * raises gravity while falling, so the descent is quicker than the climb.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speed = 20;


    public float jumpHeight = 10;
    public float gravScale = 3;
    public float fallingGravScale = 5;

    private float horizontalInput;
    private Rigidbody2D rb;
    public bool isGrounded;

    public Transform groundCheck;
    public LayerMask groundLayer;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {

        horizontalInput = Input.GetAxisRaw("Horizontal");

        float moveBy = horizontalInput * speed;

        // Keeping the current vertical velocity leaves jumps and falls unaffected by steering.
        rb.velocity = new Vector2(moveBy, rb.velocity.y);
    }

    private void Update()
    {
        // The player counts as grounded only when a circle of radius 0.15 at groundCheck overlaps
        // a collider on groundLayer.
        isGrounded = Physics2D.OverlapCircle(groundCheck.position, 0.15f, groundLayer);

        // From v = sqrt(2gh) with the body's current gravity scale: gravity -9.81, scale 3 and
        // height 10 give sqrt(588.6), about 24.3.
        float jumpVelocity = Mathf.Sqrt(jumpHeight * -2 *
            (Physics2D.gravity.y * rb.gravityScale));
        
        if (Input.GetKeyDown(KeyCode.Space) && isGrounded)
        {
            // An impulse changes velocity by this value divided by the body's mass, so the height
            // matches only at mass 1.
            rb.AddForce(new Vector2(0, jumpVelocity), ForceMode2D.Impulse);
       
        }

        // changing gravity
        if (rb.velocity.y >= 0)
        {
            // going up
            rb.gravityScale = gravScale;
        }
        else if (rb.velocity.y < 0)
        {
            //going down
            rb.gravityScale = fallingGravScale;
        }


        

    }
}

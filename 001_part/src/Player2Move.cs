using UnityEngine;

//hardcode just to test
public class Player2Move : MonoBehaviour
{
    /// <summary>
    /// Test mover for arrow keys using physics forces.
    /// </summary>
    private Rigidbody2D RB;
    public float Speed = 10f;

    // Start is called before the first frame update
    void Start()
    {
        RB = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            Debug.Log("Testleft");
            RB.AddForce(Vector2.left * Speed);
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            Debug.Log("Testright");
            RB.AddForce(Vector2.right * Speed);
        }

        if (Input.GetKey(KeyCode.UpArrow))
        {
            Debug.Log("Testup");
            RB.AddForce(Vector2.up * Speed);
        }

        // The body stops only when no arrow is held.
        if (Input.GetKey(KeyCode.DownArrow))
        {
            Debug.Log("Testdown");
            RB.AddForce(Vector2.down * Speed);
        }

        else if (!Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow) && !Input.GetKey(KeyCode.UpArrow))
        {
            Debug.Log("Stops");
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

    }
}

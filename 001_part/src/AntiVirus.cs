using UnityEngine;

/// <summary>
/// Roaming hazard: heads for its target and frees every tile it touches.
/// </summary>
public class AntiVirus : MonoBehaviour
{
    public Vector2 target;
    public float lifeTimeSeconds;
    public float speed = 2f;

    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, target, speed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        HexScript hex = other.GetComponent<HexScript>();
        if (hex != null)
            hex.CheckHexNPC();
    }
}

/*
 * Frames the main camera's view with four border transforms at Start and, each time the static
 * OnProgressFull delegate is raised (PowerUpUI raises it when the power-up bar fills), spawns
 * antiVirusPrefab at a random screen edge aimed at a random point near the origin. A coroutine
 * destroys that instance after the prefab's lifeTimeSeconds and calls PowerUpUI.ResetPercentage,
 * which raises OnProgressReset so PowerUpSystem zeroes its count. A new spawn first destroys the
 * previous instance, so at most one is alive.
 */
using UnityEngine;
using System.Collections;

public class AntiVirusController : MonoBehaviour
{
    public Transform antiVirusPrefab;
    /// <summary>
    /// Rescaled and repositioned by InitBoundingBorders when Start runs.
    /// </summary>
    public Transform borderLeft, borderRight, borderTop, borderBottom;
    
    Camera cam;
    Transform antiVirusIns;

    /// <summary>
    /// Static, so any subscriber can hear it; PowerUpUI invokes both delegates.
    /// </summary>
    public delegate void ProgressFullEvent();
    public static ProgressFullEvent OnProgressFull;

    public delegate void ProgressResetEvent();
    public static ProgressResetEvent OnProgressReset;

    PowerUpUI antiVirusProgressUI;
    AudioSource audioSource;
    
    void Start()
    {
        // Subscribed here and removed in OnDestroy, so only the running scene's controller spawns.
        OnProgressFull += SpawnAntiVirus;
        cam = Camera.main;
        InitBoundingBorders();
        audioSource = GetComponent<AudioSource>();
        antiVirusProgressUI = FindObjectOfType<PowerUpUI>();
    }

    void OnDestroy()
    {
        OnProgressFull -= SpawnAntiVirus;
    }

    void SpawnAntiVirus()
    {
        cam = Camera.main;
        // Removing the old instance keeps at most one alive.
        if(antiVirusIns != null)
            DestroyImmediate(antiVirusIns.gameObject);
        Vector2 antiVirusSpawnPoint = GetRandomPosition();
        // Both components are overwritten below, so the target is a random point with x and y each
        // in -2.5 to 2.5.
        Vector2 target = cam.rect.center;
        antiVirusIns = Instantiate(antiVirusPrefab, antiVirusSpawnPoint, Quaternion.identity);
        target.x = Random.Range(-2.5f, 2.5f);
        target.y = Random.Range(-2.5f, 2.5f);
        antiVirusIns.GetComponent<AntiVirus>().target = target;
        audioSource.PlayOneShot(audioSource.clip);
        // The replaced hazard's timer stops, so only the newest hazard's lifetime counts.
        StopAllCoroutines();
        // The lifetime is read from the instance just spawned.
        StartCoroutine(AntiVirusLifeTimer(antiVirusIns.GetComponent<AntiVirus>().lifeTimeSeconds));
    }

    /// <summary>
    /// Picks a point on the view's edge, pulled 0.5 world units inward. On side 0, x is the integer
    /// 0 or 1 (the int Random.Range excludes its max), so the left or right edge with any y. On
    /// side 1, it is the bottom or top edge. For example, viewport (1, 0.3) moves x by -0.5 and y
    /// by +0.5, because 0.3 is below 0.5.
    /// </summary>
    Vector3 GetRandomPosition()
    {
        cam = Camera.main;
        float x, y;
        int side = Random.Range(0, 2);
        if(side == 0)
        {
            x = Random.Range(0, 2);
            y = Random.Range(0.0f, 1.0f);
        }
        else
        {
            x = Random.Range(0.0f, 1.0f);
            y = Random.Range(0, 2);
        }
        Vector3 viewportPoint = new Vector3(x, y, 0.0f);
        Vector3 worldPoint = cam.ViewportToWorldPoint(viewportPoint);
        worldPoint.x = viewportPoint.x > 0.5f ? worldPoint.x - 0.5f : worldPoint.x + 0.5f;
        worldPoint.y = viewportPoint.y > 0.5f ? worldPoint.y - 0.5f : worldPoint.y + 0.5f;
        return worldPoint;
    }

    /// <summary>
    /// orthographicSize is half the view height. With size 5 and aspect 16/9, the side borders
    /// become 10 tall and the top and bottom ones about 17.78 wide. Each border sits at the
    /// midpoint of its edge, moved 0.5 outward, half its unit thickness.
    /// </summary>
    void InitBoundingBorders()
    {
        cam = Camera.main;
        float height = cam.orthographicSize * 2;
        Vector3 scaleVec3 = new Vector3(1, height, 1);
        borderLeft.transform.localScale = borderRight.transform.localScale = scaleVec3;
        float width = height * cam.aspect;
        scaleVec3 = new Vector3(width, 1, 1);
        borderTop.transform.localScale = borderBottom.transform.localScale = scaleVec3;

        float borderOffset = 0.5f;

        Vector2 borderLeftPos = cam.ViewportToWorldPoint(new Vector2(0.0f, 0.5f));
        borderLeftPos.x = borderLeftPos.x - borderOffset;
        borderLeft.transform.position = borderLeftPos;

        Vector2 borderRightPos = cam.ViewportToWorldPoint(new Vector2(1.0f, 0.5f));
        borderRightPos.x = borderRightPos.x + borderOffset;
        borderRight.transform.position = borderRightPos;

        Vector2 borderTopPos = cam.ViewportToWorldPoint(new Vector2(0.5f, 1.0f));
        borderTopPos.y = borderTopPos.y + borderOffset;
        borderTop.transform.position = borderTopPos;

        Vector2 borderBottomPos = cam.ViewportToWorldPoint(new Vector2(0.5f, 0.0f));
        borderBottomPos.y = borderBottomPos.y - borderOffset;
        borderBottom.transform.position = borderBottomPos;
    }
    /// <summary>
    /// Stopped by StopAllCoroutines if another spawn happens first, so only the newest timer
    /// reaches the destroy and reset.
    /// </summary>
    IEnumerator AntiVirusLifeTimer(float lifeTimeSeconds)
    {
        yield return new WaitForSeconds(lifeTimeSeconds);
        DestroyImmediate(antiVirusIns.gameObject);
        antiVirusProgressUI.ResetPercentage();
    }
}

using UnityEngine;

public class BGScroller : MonoBehaviour
{
    public float scollSpeed;
    public float tileSizeY;

    private Vector2 startPosition;

    // Use this for initialization
    void Start()
    {
        startPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Mathf.Repeat wraps the offset into [0, tileSizeY), so the background snaps back one
        // tile; with speed 2 and tile 10, at time 6 the offset is 2.
        float newPosition = Mathf.Repeat(Time.time * scollSpeed, tileSizeY);
        transform.position = startPosition + Vector2.up * newPosition;
    }
}

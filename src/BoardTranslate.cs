using UnityEngine;

/// <summary>
/// The board under a robot: while isMoving it slides to and fro, range units either side of where
/// it started.
/// </summary>
public class BoardTranslate : MonoBehaviour
{
    public bool isMoving;
    public float speed = 100;
    public float range = 150;
    private float startX;
    private int direction = 1;

    void Start()
    {
        startX = transform.localPosition.x;
    }

    void Update()
    {
        if (!isMoving)
        {
            return;
        }
        if (transform.localPosition.x > startX + range)
        {
            direction = -1;
        }
        else if (transform.localPosition.x < startX - range)
        {
            direction = 1;
        }
        transform.localPosition += new Vector3(direction * speed * Time.deltaTime, 0, 0);
    }
}

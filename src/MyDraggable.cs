using UnityEngine;

public class MyDraggable : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Copies x scale into z every frame, so z stays equal to x whatever changes the scale.
        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.x);

    }
}

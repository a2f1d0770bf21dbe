using UnityEngine;

/// <summary>
/// On the shop: plays its opening.
/// </summary>
public class shopAnimation : MonoBehaviour
{
    public void Open()
    {
        GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().Play("Open");
    }
}

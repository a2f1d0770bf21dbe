using UnityEngine;

/// <summary>
/// The boss of level 54: its animation runs while the level is played.
/// </summary>
public class BossManager : MonoBehaviour
{
    public void StartBossAnimation()
    {
        GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().Play("boss");
    }

    public void StopBossAnimation()
    {
        GetComponent<Animator>().enabled = false;
    }
}

/*
 * Resets a robot for a level restart: moves itself back to rebotPosition at z 0, then restarts
 * only the first active child under rebot through its RobotManager.
 */
using UnityEngine;

public class RebotLevelManager : MonoBehaviour
{

    public Transform rebot;

    public Vector2 rebotPosition;

    // Use this for initialization
    void Start()
    {
        
    }

    public void reStart()
    {
        transform.localPosition = new Vector3(rebotPosition.x, rebotPosition.y, 0);
        foreach (Transform item in rebot)
        {
            if (item.gameObject.activeSelf)
            {
                item.GetComponent<RobotManager>().reStart();
                break;
            }
        }

    }
}

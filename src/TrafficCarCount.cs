/*
 * Keeps a static traffic car counter, zeroed whenever this component starts.
 */
using UnityEngine;

public class TrafficCarCount : MonoBehaviour
{
    public static int traffic_Car_Count;

    void Start()
    {
        traffic_Car_Count = 0;
    }

    void Update()
    {
    }
}

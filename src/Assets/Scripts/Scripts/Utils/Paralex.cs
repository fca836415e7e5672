/*
 * Shifts a set of UI layers sideways as the device tilts, each layer moving further than the one
 * before it.
 */
using UnityEngine;

public class Paralex :MonoBehaviour
{
    public GameObject[] layers;
    float GyroX ;
    float GyroY ;
    float distance = 2f;
    float speed = 16f;

    void Start()
    {
        print("PARALEX");
    }

    void Update()
    {
        // Acceleration is clamped to ±0.1 and smoothed, so the layers drift rather than jitter.
        GyroX = Mathf.Lerp(GyroX, Mathf.Clamp(Input.acceleration.x, -0.1f, 0.1f), 8*Time.deltaTime);

        for (int idx = 0; idx < layers.Length; idx++)
        {
            // The offset grows with the index: with GyroX at its 0.1 limit, layer 3 targets x = 3
            // * 2 * 0.1 = 0.6, while layer 0 never moves.
            Vector3 targetPos = new Vector3(idx * distance * GyroX, layers[idx].GetComponent<RectTransform>().localPosition.y, layers[idx].GetComponent<RectTransform>().localPosition.z);
            layers[idx].GetComponent<RectTransform>().localPosition = Vector3.Lerp(layers[idx].GetComponent<RectTransform>().localPosition, targetPos, speed * Time.deltaTime);
        }
    }
}

/*
 * Slides a UI element between its starting anchored position, taken in Start, and the end position
 * set in the inspector. Each call stops any running slide and starts from the current position, so
 * an interrupted slide turns back smoothly.
 */
using System.Collections;
using UnityEngine;

public class MoveTop : MonoBehaviour
{
    private float timeOfTravel = 0.5f;
    private float currentTime;
    private float normalizedValue;

    private RectTransform recT;

    public Vector3 end;
    private Vector3 start;
    private Vector3 startPos;

    // Use this for initialization
    private void Start()
    {
        recT = GetComponent<RectTransform>();
        startPos = recT.anchoredPosition3D;

    }
    /// <summary>
    /// recT is assigned in Start, so GoTop and GoDown need Start to have run first.
    /// </summary>
    public void GoTop()
    {
        StopAllCoroutines();
        timeOfTravel = 0.45f;
        currentTime = 0;
        start = recT.anchoredPosition3D;
        StartCoroutine(LerpObject());
    }
    public void GoDown()
    {
        StopAllCoroutines();
        timeOfTravel = 0.22f;
        currentTime = 0;
        start = recT.anchoredPosition3D;
        StartCoroutine(ReverseLerpObject());
    }

    private IEnumerator LerpObject()
    {
        // Vector3.Lerp clamps t to 1, so the last frame lands exactly on the target. With 0.1 s
        // frames and a 0.45 s travel time, currentTime reaches 0.5 and t becomes 1.11, which is
        // clamped to 1, and then the loop ends.
        while (currentTime <= timeOfTravel)
        {
            currentTime += Time.deltaTime;
            normalizedValue = currentTime / timeOfTravel; // we normalize our time 
            recT.anchoredPosition = Vector3.Lerp(start, end, normalizedValue);
            yield return null;
        }
    }
    private IEnumerator ReverseLerpObject()
    {
        while (currentTime <= timeOfTravel)
        {
            currentTime += Time.deltaTime;
            normalizedValue = currentTime / timeOfTravel; // we normalize our time 
            recT.anchoredPosition = Vector3.Lerp(start, startPos, normalizedValue);
            yield return null;
        }
    }

}

/*
 * Writes a debug log line on every frame and does nothing else.
 */
using UnityEngine;

public class LoadingWidgetInstance : MonoBehaviour
{
    public GameObject loadingPlayerPrefs;

    private void Start()
    {
    }

    private void Update()
    {
        Debug.Log("Update Instantiate");
    }
}

/*
 * OnWillRenderObject stamps curTime whenever a camera is about to draw this object. Update treats
 * a changed stamp as rendered since the last check, and when the car is also within 40 units it
 * shows tipName for 3 and latches inCameraView.
 */
using UnityEngine;

public class IsRendering : MonoBehaviour
{
    public bool inCameraView;
    public string tipName;

    public float lastTime;
    public float curTime;
    public float distance;

    private void OnWillRenderObject()
    {
        curTime = Time.time;
    }

    private void Update()
    {
        // Once inCameraView is true this whole block is skipped, so the tip shows only once.
        if (!inCameraView && (Car.GetInstance() != null))
        {
            // Equal stamps mean no render happened since the previous Update.
            if (lastTime != curTime)
            {
                distance = Vector3.Distance(gameObject.transform.position, Car.GetInstance().gameObject.transform.position);
                if (distance < 40)
                {
                    this.inCameraView = true;

                    GameMain.GetInstance().OnShowTip(tipName, 3);
                }
            }
            else
            {
                this.inCameraView = false;
            }
            this.lastTime = this.curTime;
        }
    }
}

using UnityEngine;

/// <summary>
/// On-screen steering wheel. angle builds up from touch drags, is held within ±360, and springs
/// back toward 0 at backSpeed degrees per second after release.
/// </summary>
public class PanCtrl : MonoBehaviour
{
    public float angle;

    private Vector2 panCenter;
    private Vector2 currentPoint;

    private Vector2 lastPoint;
    public Camera UIcamera;

    private bool isTouch;

    private int fingerId;

    public float backSpeed = 50f;
    private tk2dSprite sprite;

    // Use this for initialization
    private void Start()
    {
        // The wheel's centre in screen pixels; touch positions are measured from it. It is taken
        // once, so moving the wheel later leaves it stale.
        Vector3 pos = UIcamera.WorldToScreenPoint(transform.position);
        panCenter.Set(pos.x, pos.y);
        sprite = GetComponent<tk2dSprite>();
        sprite.color = new Color(1f, 1f, 1f, 0.6f);
    }

    // Update is called once per frame
    private void Update()
    {
        // Click check

        if (!isTouch)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                Ray ray = this.UIcamera.ScreenPointToRay(touch.position);
                RaycastHit hit;

                // Only a touch that begins on the wheel's collider grabs it; fingerId then follows
                // that finger across frames.
                bool onWheel = collider.Raycast(ray, out hit, 100000000);
                if (onWheel && touch.phase == TouchPhase.Began)
                {
                    isTouch = true;
                    sprite.color = new Color(1f, 1f, 1f, 1f);
                    fingerId = touch.fingerId;
                    currentPoint = touch.position - panCenter;
                    lastPoint = currentPoint;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                // Only the grabbing finger's Ended or Canceled phase releases the wheel.
                if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && touch.fingerId == fingerId)
                {
                    isTouch = false;
                    sprite.color = new Color(1f, 1f, 1f, 0.6f);
                    break;
                }
            }
        }

        // PAN ROTATE
        if (isTouch)
        {
            foreach (Touch t in Input.touches)
            {
                if (t.fingerId == fingerId)
                {
                    currentPoint = t.position - panCenter;
                }
            }

            int direction;

            // Direction comes from the sign of the cross product of the two drag vectors (positive
            // when the drag turns counter-clockwise), with Vector2.Angle giving the size of the
            // turn, which is never negative.
            if (lastPoint.x * currentPoint.y - lastPoint.y * currentPoint.x > 0)
            {
                direction = 1;
            }
            else
            {
                direction = -1;
            }

            float deltaAngle = direction * Vector2.Angle(currentPoint, lastPoint);

            angle = angle + deltaAngle;
            // The current point becomes the next frame's reference, so each frame adds only that
            // frame's change.
            lastPoint = currentPoint;

            if (angle > 360)
            {
                angle = 360;
            }

            if (angle < -360)
            {
                angle = -360;
            }

			transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));

        }
        // PAN GO BACK
        else
        {
            // Ceil makes both checks fail for any angle in (-1, 0], so the return stops within
            // about one degree of 0 and does not swing back and forth. Example: -0.3 ceils to 0
            // and stays.
            if (Mathf.Ceil(angle) > 0)
            {
                angle -= backSpeed * Time.deltaTime;
            }

            if (Mathf.Ceil(angle) < 0)
            {
                angle += backSpeed * Time.deltaTime;
            }

			transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
        }
    }
}

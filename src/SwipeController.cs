/*
 * Turns horizontal swipes of the first touch into moves between screens, counted by index, and
 * updates three indicator dots and the results shown. The start point is stored when a touch
 * begins and compared with its end point when it ends, and only swipes within about 30 degrees of
 * horizontal count. Left swipes step toward the secondary screen at SwipeScreenCount. Right swipes
 * step back to the primary screen at 2 and then to the scanner scene at 1. A swipe that ends over
 * a UI element first stops sounds through QRResultsProvider.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SwipeController : MonoBehaviour
{
    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;
    public int SwipeScreenCount = 3;
    /// <summary>
    /// Start overwrites this with 2, the primary results screen, whatever the inspector holds.
    /// </summary>
    public int index = 1;
    public Button SelectedLanguageDot;
    public Button MyLanguageDot;
    public Button CameraDot;

    /// <summary>
    /// Finger tracked by isTouchBelow; -1 means none.
    /// </summary>
    int TouchID = -1;

    private void Start()
    {
        index = 2;
        ShowPrimaryScreenDot();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touches.Length > 0)
        {
            Touch t = Input.GetTouch(0);

            if (t.phase == TouchPhase.Began)
            {
              firstPressPos = new Vector2(t.position.x, t.position.y);
            }

            if (t.phase == TouchPhase.Ended)
            {
                secondPressPos = new Vector2(t.position.x, t.position.y);
                currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                // Normalizing turns the ±0.5 y limits into an angle test: a unit vector with |y|
                // below 0.5 lies within 30 degrees of horizontal. A tap gives a zero vector and
                // matches neither branch.
                currentSwipe.Normalize();

                if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                {
                    //swipe left
                    print("left swipe");
                    // The sounds stop, yet the index step below still runs.
                    if (shouldDiscardSwipe(t.position))
                    {
                        QRResultsProvider.Instance.StopSounds();
                    }

                    // With SwipeScreenCount 3, index 2 becomes 3, and a further left swipe leaves
                    // it at 3.
                    if (index >= 1 && index < SwipeScreenCount)
                    {
                        index++;
                    }

                    if (index == SwipeScreenCount)
                    {
                        ShowSecondaryScreenDot();
                        QRResultsProvider.Instance.SetSecondaryData();
                    }
                }
                if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                {
                    //swipe right
                    print("right swipe");
                    if (shouldDiscardSwipe(t.position))
                    {
                        QRResultsProvider.Instance.StopSounds();
                    }

                    // Example: 3 goes to 2 and shows primary data, 2 goes to 1 and loads the
                    // scanner, and from 1 it drops to 0 with no branch taken.
                    if (index >= 1)
                    {
                        index--;
                    }

                    if (index == 2)
                    {
                        ShowPrimaryScreenDot();
                        QRResultsProvider.Instance.SetPrimaryData();
                    }
                    else if (index == 1)
                    {
                        SceneController.Instance.LoadScannerScene();
                    }
                }
            }
        }
    }

    private void ShowPrimaryScreenDot()
    {
        SelectedLanguageDot.interactable = true;
        MyLanguageDot.interactable = false;
        CameraDot.interactable = false;
    }

    private void ShowSecondaryScreenDot()
    {
        MyLanguageDot.interactable = true;
        SelectedLanguageDot.interactable = false;
        CameraDot.interactable = false;
    }

    /// <summary>
    /// Returns true as soon as the EventSystem raycast finds any hit at the point, whatever the
    /// object.
    /// </summary>
    bool shouldDiscardSwipe(Vector2 touchPos)
    {
        PointerEventData pointer = new PointerEventData(EventSystem.current);
        pointer.position = touchPos;

        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointer, raycastResults);

        if (raycastResults.Count > 0)
        {
            foreach (var go in raycastResults)
            {
              return true;
            }
        }
        return false;
    }

    bool isTouchBelow()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch t in Input.touches)
            {
                if (t.phase == TouchPhase.Began)
                {
                    TouchID = t.fingerId;
                }

                if (t.phase != TouchPhase.Ended && t.fingerId == TouchID)
                {
                    // Integer division: a height of 1920 gives 480, so only the bottom quarter
                    // counts as below.
                    if (t.position.y < (Screen.height / 4))
                    {
                        print("below");
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (t.phase == TouchPhase.Ended)
                {
                    // An ended touch clears the tracked finger so the next Began can claim it.
                    TouchID = -1;
                }
            }

            return false;
        }
        else
        {
            return false;
        }
    }
}

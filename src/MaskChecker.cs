/*
 * Places the top and bottom masks and the side boards for the screen shape once at Start, using
 * the main camera's width-to-height aspect; wider screens get boards further apart and masks
 * further from the centre.
 */
using UnityEngine;

public class MaskChecker : MonoBehaviour
{
    public GameObject topMask;
    public GameObject bottomMask;
    public GameObject leftBoard;
    public GameObject rightBoard;

    void Start()
    {
        // A 1080 by 1920 portrait screen has aspect 0.5625 and takes the second band, with boards
        // at x ±3.32.
        if (Camera.main.aspect >= 0.45f && Camera.main.aspect < 0.5f)
        {
            topMask.transform.position = new Vector3(0f, 5.3f, 0f);
            bottomMask.transform.position = new Vector3(0f, -4.14f, 0f);
            leftBoard.transform.position = new Vector3(-2.93f, 1f, 0f);
            rightBoard.transform.position = new Vector3(2.93f, 1f, 0f);
        }
        if (Camera.main.aspect >= 0.5f && Camera.main.aspect < 0.6f)
        {
            topMask.transform.position = new Vector3(0f, 5.38f, 0f);
            bottomMask.transform.position = new Vector3(0f, -4.3f, 0f);
            leftBoard.transform.position = new Vector3(-3.32f, 1f, 0f);
            rightBoard.transform.position = new Vector3(3.32f, 1f, 0f);
        }
        if (Camera.main.aspect >= 0.6f && Camera.main.aspect < 0.63f)
        {
            topMask.transform.position = new Vector3(0f, 5.48f, 0f);
            bottomMask.transform.position = new Vector3(0f, -4.44f, 0f);
            leftBoard.transform.position = new Vector3(-3.64f, 1f, 0f);
            rightBoard.transform.position = new Vector3(3.64f, 1f, 0f);
        }
        // Aspects below 0.45, from 0.63 up to 0.66 and from 0.7 up to 0.75 match no band, leaving
        // the scene positions unchanged.
        if (Camera.main.aspect >= 0.66f && Camera.main.aspect < 0.7f)
        {
            topMask.transform.position = new Vector3(0f, 5.59f, 0f);
            bottomMask.transform.position = new Vector3(0f, -4.55f, 0f);
            leftBoard.transform.position = new Vector3(-3.86f, 1f, 0f);
            rightBoard.transform.position = new Vector3(3.86f, 1f, 0f);
        }
        // Every aspect of 0.75 or wider, 3:4 included, shares one layout.
        if (Camera.main.aspect >= 0.75f)
        {
            topMask.transform.position = new Vector3(0f, 5.72f, 0f);
            bottomMask.transform.position = new Vector3(0f, -4.73f, 0f);
            leftBoard.transform.position = new Vector3(-4.25f, 1f, 0f);
            rightBoard.transform.position = new Vector3(4.25f, 1f, 0f);
        }
    }
}

/*
 * Animates this object's camera: coroutines step its orthographic size or x position on real-time
 * waits, so they also run while time scale is zero. Awake publishes a static instance, and the
 * public methods start the coroutines or set the size back to 7.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CamCtrl : MonoBehaviour
{
    /// <summary>
    /// Reassigned in every Awake, so the last CamCtrl to wake is the one kept.
    /// </summary>
    public static CamCtrl instance;

    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Raises the size from 7 by 0.2 every 0.02 s, about 35 steps over roughly 0.7 s; float drift
    /// may leave it just under 14.
    /// </summary>
    IEnumerator ZoomOutStart_1()
    {
        float i = 7f;
        while (i <= 14f)
        {
            this.gameObject.GetComponent<Camera>().orthographicSize = i;
            yield return new WaitForSecondsRealtime(0.02f);
            i += 0.2f;
        }
    }

    IEnumerator ZoomOutStart_2()
    {
        float i = 7f;
        // The same stepping stops near 10, after about 15 steps.
        while (i <= 10f)
        {
            this.gameObject.GetComponent<Camera>().orthographicSize = i;
            yield return new WaitForSecondsRealtime(0.02f);
            i += 0.2f;
        }
    }

    IEnumerator ZoomOutStart_3()
    {
        float i = 7f;
        while (i <= 14f)
        {
            this.gameObject.GetComponent<Camera>().orthographicSize = i;
            yield return new WaitForSecondsRealtime(0.02f);
            i += 0.2f;
        }

    }

    /// <summary>
    /// Slides x from -7 toward 0, about 700 steps of 0.01. A 0.001 s wait usually lasts a full
    /// frame, so frame rate sets the duration.
    /// </summary>
    IEnumerator CamMoveIE()
    {
        float i = 0f;
        while (i <= 7f)
        {
            this.gameObject.transform.position = new Vector3(i - 7f, 0f, -83.5f);
            yield return new WaitForSecondsRealtime(0.001f);
            i += 0.01f;
        }
    }

    /// <summary>
    /// Restores only the size; any x offset from CamMove stays.
    /// </summary>
    public void Reset()
    {
        this.gameObject.GetComponent<Camera>().orthographicSize = 7f;
        
    }

    public void ZoomIn()
    {
        this.gameObject.GetComponent<Camera>().orthographicSize = 7f;
    }

    public void CamMove()
    {
        StartCoroutine(CamMoveIE());
    }

    public void ZoomOut_1()
    {
        StartCoroutine(ZoomOutStart_1());
    }

    public void ZoomOut_2()
    {
        StartCoroutine(ZoomOutStart_2());
    }

    public void ZoomOut_3()
    {
        StartCoroutine(ZoomOutStart_3());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

/*
 * Spins a selection ring, places it on the map point for the next stage at start, and moves it to
 * targets set through setPos, growing or shrinking it by distance in Update.
 */
using UnityEngine;

public class SelectUpdate : MonoBehaviour {
    private Vector3 pos;
    public float speed=10f;
    public SelectUpdate()
    {

    }
    void Start()
    {
        int _Process = Mathf.Min(PlayerManager.getProcess() + 1, 60);
        // Progress 3 gives "Point4"; after the last stage, 60, the ring stays on "Point60".
        GameObject obj=GameObject.Find("Point" + _Process);
        transform.localPosition = obj.transform.localPosition + new Vector3(0, 0, -0.01f);
        obj.GetComponent<MapPointUpdate>().SelectTrue();
        pos = transform.localPosition;
    }
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * speed);
        if (scaleup)
        {
            if (transform.localScale.x < 20) 
                transform.localScale += new Vector3(0.1f, 0.1f, 0.1f);
        }
        else
        {
            if (transform.localScale.x > 0.7f) 
                transform.localScale -= new Vector3(1, 1, 1) * 0.1f;
        }
        // A target more than 1 unit away is reached by jumping, not gliding, with the scale reset
        // to 2.3.
        if (Vector3.Distance(transform.localPosition, pos) > 1)
        {
            transform.localPosition = pos;
            transform.localScale = new Vector3(2.3f, 2.3f, 2.3f);
        }

        if (Vector3.Distance(transform.localPosition, pos) > 0.01f)
        {
            // Between 0.5 and 1 units away the ring grows by 0.1 a frame; closer, it shrinks
            // toward 0.7.
            if (Vector3.Distance(transform.localPosition, pos) > 0.5f)
                isScaleUp(true);
            else
                isScaleUp(false);
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, pos, 0.05f);
        }
    }
    bool scaleup;
    public void isScaleUp(bool _value)
    {
        scaleup = _value;
    }

    public void setPos(Vector3 pos)
    {
        // Same -0.01 z offset as in Start, keeping the ring just in front of the point.
        this.pos = pos+new Vector3(0,0,-0.01f);
    }
}

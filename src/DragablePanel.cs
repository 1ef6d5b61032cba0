/*
 * Pans this object in response to drags on a separate panel and keeps the zoom state. OnDragEvent
 * adds the scaled drag delta to DragPanel's current position. IsScroll then clamps the candidate
 * _bgPosX/_bgPosY to the active range, as a side effect, before the move is applied. ZoomIn and
 * ZoomOut switch which stored range pair is active and tween scale and position back to the
 * origin. OnPressEvent clears the drag flag on each press.
 */
using UnityEngine;

/// <summary>
/// 지역맵 전용 반경Scroll
/// </summary>
public class DragablePanel : MonoBehaviour
{
    //지역맵 드레그 패널
    public GameObject DragPanel;

    //지역맵 무비 상태
    protected bool _isPanelDrag;

    //드레그 속도
    public float ScrollSpeed;

    //지역맵 X,Y 좌표
    protected float _bgPosX;
    protected float _bgPosY;

    //지역맵 X,Y 좌표 CLAMP
    protected float _xRange;
    protected float _yRange;
    protected float _xZoomInTempRange;
    protected float _yZoomInTempRange;
    protected float _xZoomOutTempRange;
    protected float _yZoomOutTempRange;

    //확대상태 0-OutFocus 상태 , 1-InFocus
    protected bool IsZoomIn;

    protected bool isScale;
    //축소값
    protected float ScaleX;
    protected float ScaleY;

    //확대&축소 일때
    protected string TouchStatus;

    // Touch 시작값
    protected float InitTouchDist;


    // Use this for initialization
    void Start()
    {
        TouchStatus = "Idle";
        InitTouchDist = 0;
        IsZoomIn = true;
    }


    /// <summary>
    /// The candidate coordinates are computed before IsScroll because IsScroll may overwrite them
    /// with clamped values; the move is applied to this object's transform, keeping DragPanel's z.
    /// </summary>
    protected void OnDragEvent(GameObject go, Vector2 value)
    {
        _isPanelDrag = true;
        _bgPosX = DragPanel.transform.position.x + value.x * ScrollSpeed;
        _bgPosY = DragPanel.transform.position.y + value.y * ScrollSpeed;

        //피아 블럭 이동시 X의 경우 약 0.65 넘어가며, Y축의 경우 약 .5가 넘어가는 경우 Map을 움직인다.
        if (IsScroll(DragPanel.transform.position.x, value.x, DragPanel.transform.position.y, value.y))
        {
            transform.position = new Vector3(_bgPosX, _bgPosY, DragPanel.transform.position.z);
        }
    }

    protected void ZoomIn()
    {
        _xRange = _xZoomInTempRange;
        _yRange = _yZoomInTempRange;

        IsZoomIn = true;
        // Both zoom tweens run 0.3 seconds and return the position to the origin, so a zoom
        // discards any earlier pan offset.
        TweenScale.Begin(gameObject, 0.3f, new Vector3(1.0f, 1.0f, 1.0f));

        TweenPosition position = TweenPosition.Begin(gameObject, 0.3f, new Vector3(0,0,0));
        position.eventReceiver = gameObject;
    }


    protected void ZoomOut()
    {
        _xRange = _xZoomOutTempRange;
        _yRange = _yZoomOutTempRange;

        IsZoomIn = false;

        TweenScale.Begin(gameObject, 0.3f, new Vector3(ScaleX, ScaleY, 1f));
        TweenPosition position = TweenPosition.Begin (gameObject, 0.3f, new Vector3 (0, 0, 0));
        position.eventReceiver = gameObject;
    }

    private void OnZoomInEffectComplate()
    {
    }

    private void OnZoomOutEffectComplate()
    {
    }

    protected void OnDragPanelPressEvent(GameObject go, bool ispressed)
    {
    }

    protected void OnPressEvent(GameObject go, bool ispressed)
    {
        //   传入物体，传入鼠标是否按下
        if (ispressed == true)
        {
            _isPanelDrag = false;
        }
    }


    //지정된 경계를 초과하면 스크롤하지 마세요
    public bool IsScroll(float posX1, float posX2, float posY1, float posY2)
    {
        if (isScale == true) return false;

        // Each axis is taken into a divided space (position divided by 0.002083333, plus the raw
        // delta) and compared against plus or minus the range; on overshoot the candidate is set
        // back in world units by multiplying the range by the same factor, e.g. _xRange 100 gives
        // _bgPosX 0.2083333.
        float plusX = (float)(posX1 / 0.002083333) + posX2;
        float plusY = (float)(posY1 / 0.002083333) + posY2;

        if (plusX > _xRange)
        {
            _bgPosX = _xRange * 0.002083333f;
        }

        if (plusX < -_xRange)
        {
            _bgPosX = -(_xRange * 0.002083333f);
        }

        if (plusY > _yRange)
        {
            _bgPosY = _yRange * 0.002083333f;
        }

        if (plusY < -_yRange)
        {
            _bgPosY = -(_yRange * 0.002083333f);
        }
        // Apart from the isScale case the result is always true; clamping happens only through the
        // fields.
        return true;
    }
}

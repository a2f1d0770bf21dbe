// Stand-in for NGUI, the user-interface kit (a working replacement for the members the game calls):
// widgets, sprites and labels hold what they show (nothing is drawn), progress bars keep their
// value within 0..1, a grid lays its children out in a row, a spring panel glides to its target,
// and UICenterOnChild centres a child of its grid by giving the panel above it a target (when
// enabled, the child nearest the panel's centre).
using UnityEngine;

public class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public int absolute;

        // Places the anchored side at localPos within parent; nothing here anchors to another
        // widget, so the offset is counted from the parent's origin.
        public void SetHorizontal(Transform parent, float localPos)
        {
            absolute = (int)System.Math.Floor(localPos + 0.5f);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public Vector2 localSize => new Vector2(width, height);

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    // Pixel-perfect size comes from the art, and there is none here: the size stays as it is.
    public virtual void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
    public string spriteName;
    float fill = 1;

    public float fillAmount
    {
        get => fill;
        set => fill = Mathf.Clamp01(value);
    }
}

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.white;
}

public class UIProgressBar : MonoBehaviour
{
    float current;

    public float value
    {
        get => current;
        set => current = Mathf.Clamp01(value);
    }
}

public class UISlider : UIProgressBar { }

public class UIButton : MonoBehaviour { }

public class UIButtonScale : MonoBehaviour { }

public class AnimatedColor : MonoBehaviour { }

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;
    public bool sorted;
    public bool repositionNow;

    // Active children side by side, cellWidth apart; sorted by name when asked.
    void Update()
    {
        if (!repositionNow)
            return;
        repositionNow = false;
        var list = new System.Collections.Generic.List<Transform>();
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf)
                list.Add(child);
        if (sorted)
            list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (int i = 0; i < list.Count; i++)
            list[i].localPosition = new Vector3(i * cellWidth, 0, list[i].localPosition.z);
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10;

    // Glides toward the target in real time (it also moves while the game is paused) and stops
    // there.
    void Update()
    {
        float t = 1 - (float)System.Math.Exp(-strength * Host.FrameTime);
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, t);
        if (Vector3.Distance(transform.localPosition, target) < 0.5f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8;
    public OnCenterCallback onCenter;
    public GameObject centeredObject;

    // The panel above the grid glides until the child sits at the panel's origin.
    public void CenterOn(Transform target)
    {
        Transform panel = transform.parent;
        SpringPanel spring = panel.GetComponent<SpringPanel>() ?? panel.gameObject.AddComponent<SpringPanel>();
        Vector3 offset = transform.localPosition + target.localPosition;
        spring.target = new Vector3(-offset.x, -offset.y, panel.localPosition.z);
        spring.strength = springStrength;
        spring.enabled = true;
        centeredObject = target.gameObject;
        if (onCenter != null)
            onCenter(centeredObject);
    }

    public void NextPage() => Page(1);
    public void PreviousPage() => Page(-1);
    public void CenterMap(int index) => CenterOn(transform.GetChild(index));

    // Enabling it centres the active child nearest the panel's centre.
    void OnEnable()
    {
        var active = Active();
        if (active.Count > 0)
            CenterOn(active[Nearest(active)]);
    }

    // The next or previous active child, staying within the first and the last. Before any
    // centring, the child nearest the panel's centre counts as the centred one.
    void Page(int step)
    {
        var active = Active();
        if (active.Count == 0)
            return;
        int index = centeredObject == null ? -1 : active.IndexOf(centeredObject.transform);
        if (index < 0)
            index = Nearest(active);
        CenterOn(active[System.Math.Clamp(index + step, 0, active.Count - 1)]);
    }

    System.Collections.Generic.List<Transform> Active()
    {
        var active = new System.Collections.Generic.List<Transform>();
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf)
                active.Add(child);
        return active;
    }

    int Nearest(System.Collections.Generic.List<Transform> active)
    {
        Vector3 centre = -(transform.parent.localPosition + transform.localPosition);
        return active.FindIndex(a => active.TrueForAll(b => Vector3.Distance(a.localPosition, centre) <= Vector3.Distance(b.localPosition, centre)));
    }
}

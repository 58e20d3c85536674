/*
 * One hero entry button in the hire view. Each frame it checks whether the first touch has just
 * begun and casts a ray from the main camera through that point, up to 100 units. If the ray hits
 * this button's own collider, the parent ZMViewUpdate shows that hero's details and the sibling
 * ZMBtn hire button is pointed at the same hero.
 */
using UnityEngine;

public class ZMHeroInfoBtnUpdate : MonoBehaviour {
    private int heroId;
    private tk2dTextMesh text;
    private ZMBtnUpdate zmBtn;

    private Ray ray;
    private RaycastHit hit;
    // Use this for initialization
    void Start() {
        text = transform.FindChild("TextMesh").GetComponent<tk2dTextMesh>();
        text.text = "hero" + heroId;
        text.Commit();
        // The hire button is a sibling under the same parent view. It is looked up once here, so
        // OnClick relies on Start having run first.
        zmBtn = transform.parent.FindChild("ZMBtn").GetComponent<ZMBtnUpdate>();
    }

    public void OnClick() {
        transform.parent.GetComponent<ZMViewUpdate>().setHeroInfo(heroId);
        zmBtn.setHero(heroId);
    }

    /// <summary>
    /// ZMViewUpdate.refreshZMView calls this right after Instantiate, before this object's Start
    /// runs. That lets Start read heroId when it writes the label.
    /// </summary>
    public void init(int heroId) {
        this.heroId = heroId;
    }

    // Update is called once per frame
    void Update() {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
                if (Physics.Raycast(ray, out hit, 100)) {
                    if (hit.collider.gameObject == transform.gameObject) {
                        OnClick();
                    }
                }
            }
        }
    }
}

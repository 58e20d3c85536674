using UnityEngine;

public class ZMBtnUpdate : MonoBehaviour {

    private int heroId;
    private tk2dTextMesh text;

    private Ray ray;
    private RaycastHit hit;
	// Use this for initialization
	void Start () {
	}

    // In Awake, as the view's Start hands this button its first hero before this Start runs.
    void Awake() {
        text = transform.FindChild("TextMesh").GetComponent<tk2dTextMesh>();
    }

    /// <summary>
    /// Adds the hero at level 0, then rebuilds the parent view's button list.
    /// </summary>
    void OnClick() {
        Hero hero = new Hero(heroId, 0);
        PlayerManager.HeroListAdd(hero);
        transform.parent.GetComponent<ZMViewUpdate>().refreshZMView();
    }
	
	// Update is called once per frame
	void Update () {
        // Only a touch starting on this object's own collider, within 100 units of the ray, counts
        // as a click.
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

    public void changeText() {
        text.text = "Hire hero" + heroId;
        text.Commit();
    }

    public void setHero(int heroId) {
        this.heroId = heroId;
        changeText();
    }
}

/*
 * A hero button on the rune screen. A tap stores the hero's sort in FuwenManager, switches the
 * sibling hero display to this hero's id, and refreshes equip slots Equip1 to Equip3.
 */
using UnityEngine;
public class FuwenHeroBtnUpdate : MonoBehaviour
{

    private Hero hero;
    public int heroId;
    private RoleUpdate mRoleUpdate;

    private Ray ray;
    private RaycastHit hit;
    void Start()
    {
        mRoleUpdate = this.transform.parent.FindChild("hero").GetComponent<RoleUpdate>();
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);

                if (Physics.Raycast(ray, out hit, 100) && hit.collider.gameObject == this.gameObject)
                {
                    OnClick();
                }
            }
        }

    }

    public void OnClick()
    {
        // The sort must be set first, because each slot's refresh reads it to load that hero's
        // runes.
        FuwenManager.getInstance().setCurrHeroSort(hero.sort);
        mRoleUpdate.anima_id = hero.id;
        for (int i = 1; i < 4; i++)
        {
            this.transform.parent.FindChild("Equip").FindChild("Equip" + i).FindChild("Fuwen").GetComponent<FuwenItemUpdate>().refresh();
        }
    }

    public void setHero(Hero hero)
    {
        this.hero = hero;
        heroId = hero.id;
    }
}

/*
 * A button that acts when the first touch lands on it. It removes its hero from the player's hero
 * list, sets its label to DestroyHero, and tells each HeroInfoBtnUpdate under the same parent to
 * drop that hero's sort. setHero must assign a hero before any tap.
 */
using UnityEngine;
public class ExitTeamBtnUpdate : MonoBehaviour
{

    private Hero hero;
    private tk2dTextMesh text;

    private Ray ray;
    private RaycastHit hit;
    void Start()
    {
        this.text = this.transform.FindChild("TextMesh").GetComponent<tk2dTextMesh>();
    }

    void OnClick()
    {
        PlayerManager.HeroListDel(hero);
        changeText();

        HeroInfoBtnUpdate[] updatelist = this.transform.parent.GetComponentsInChildren<HeroInfoBtnUpdate>();
        // The sort is kept first: the removed hero's button selects another hero, which changes hero.
        int sort = hero.sort;
        foreach (HeroInfoBtnUpdate hib in updatelist)
        {
            hib.RemoveHero(sort);
        }



    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);

                // Only a touch whose ray hits this very object counts as a click.
                if (Physics.Raycast(ray, out hit, 100) && hit.collider.gameObject == this.transform.gameObject)
                {
                    OnClick();
                }
            }
        }

    }

    private void changeText()
    {
        this.text.text = "DestroyHero";
        this.text.Commit();
    }

    public void setHero(Hero hero)
    {
        this.hero = hero;
        changeText();
    }


}

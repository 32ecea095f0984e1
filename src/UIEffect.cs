/*
 * Holds UI helpers that are called from outside. Two coroutines, each started from a method, fill
 * and then empty a named Image's fillAmount in fixed 0.02-second steps with a pause in between.
 * Two small helpers close a popup's parent and pass a pause request on to UIController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIEffect : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void slideOutFinish()
    {
        // Passes the finished slide-out on to BlackBG's trigger.
        BlackBG.instance.setTrigger();
    }
    public void slideOut(string g) {
        StartCoroutine(fillSlideOut(g));
    }
    IEnumerator fillSlideOut(string g)
    {
        // Looks the object up by name, and nothing happens if no active object has that name.
        GameObject go = GameObject.Find(g);
        if (go != null)
        {
            Image image = go.GetComponent<Image>();
            float step = 0.1f;
            // Fifteen steps of 0.1 go past 1, and Image keeps fillAmount between 0 and 1, so the
            // last steps only wait.
            for (int i = 0; i < 15; i++)
            {
                yield return new WaitForSeconds(0.02f);
                image.fillAmount += step;
                // Alpha follows the square of the fill while filling, for example 0.25 at half
                // fill, but follows the fill directly while emptying.
                image.color = new Color(image.color.r, image.color.g, image.color.b, image.fillAmount * image.fillAmount);
            }
            yield return new WaitForSeconds(0.25f);
            for (int i = 0; i < 15; i++)
            {
                yield return new WaitForSeconds(0.02f);
                image.fillAmount -= step;
                image.color = new Color(image.color.r, image.color.g, image.color.b, image.fillAmount);
            }
        }
    }
    
    public void slideIn(string  g)
    {
        StartCoroutine(fillSlideIn(g));
    }
    IEnumerator fillSlideIn(string g)
    {
        Image image = GameObject.Find(g).GetComponent<Image>();
        float step = 0.07f;
        // Fifty steps of 0.07 reach full fill after 15 steps, so most steps only add waiting time.
        for (int i = 0; i < 50; i++)
        {
            yield return new WaitForSeconds(0.02f);
            image.fillAmount += step;
        }
        yield return new WaitForSeconds(0.4f);
        for (int i = 0; i < 50; i++)
        {
            yield return new WaitForSeconds(0.02f);
            image.fillAmount -= step;
        }
    }
    public void setActiveFalsePopupOff(GameObject g)
    {
        // Sets the ease type on UIController before the popup's parent is deactivated.
        UIController.instance.iTweenEaseTypeOff = iTween.EaseType.easeOutQuint;
        g.transform.parent.gameObject.SetActive(false);
    }
    public void pause(int i)
    {
        UIController.instance.pause(i);
    }
}

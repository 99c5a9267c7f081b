/*
 * If the target object starts active, it is switched off and back on once, a tenth of a second
 * after this component starts.
 */
using System.Collections;
using UnityEngine;

public class Activator : MonoBehaviour {

    public GameObject theObject;

    IEnumerator Start () {
        if (theObject.activeSelf)
        {
            yield return new WaitForSeconds(0.1f);
            Deactivate();
            Activate();
        }

    }
    void Update () {
	}

    public void Activate()
    {
            theObject.SetActive(true);
    }

    public void Deactivate()
    {
        if (theObject)
        theObject.SetActive(false);
    }


}

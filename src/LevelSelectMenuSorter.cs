/*
 * Pages through the level-select chapter canvases. currentCanvasIndex picks the page, the title
 * shows that index plus one, and the next and previous buttons are hidden at the two ends.
 * Selecting a page raises its canvas to sorting order 100 and its panel to 110, so the panel draws
 * above its canvas and both draw above lower-ordered ones. ReturnOriginal puts back the orders
 * saved by the latest selection. Each selection overwrites the saved pair, so ReturnOriginal has
 * to run before the next selection to restore the current one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LevelSelectMenuSorter : MonoBehaviour {

    public List<Canvas> canvasList;
    public List<Canvas> panelList;

    public GameObject nextButton;
    public GameObject previousButton;

    public TextMeshProUGUI chaperTitle; 

    int canvasOriginalOrder;
    int panelOriginalOrder;
    int currentCanvasIndex;

    public LevelSelectMenuSorter()
    {
        
    }

    // Use this for initialization
    void Start()
    {
        
        // Start changes no sorting order; page 1 keeps its own. The next button is hidden when the
        // list holds at most one canvas.
        currentCanvasIndex = 0;
        chaperTitle.text = "1";
        if (currentCanvasIndex == 0)
        {
            previousButton.SetActive(false);
        }
        else
        {
            previousButton.SetActive(true);
        }
        if (currentCanvasIndex >= canvasList.Count - 1)
        {
            nextButton.SetActive(false);
        }
        else
        {
            nextButton.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SelectNextCanvas()
    {
        Debug.Log(canvasList.Count);
        currentCanvasIndex++;
        chaperTitle.text = (currentCanvasIndex + 1).ToString();
        // Example: with 3 canvases, moving from index 1 to 2 reaches Count-1, so the next button
        // is hidden.
        if (currentCanvasIndex == canvasList.Count-1)
        {
            nextButton.SetActive(false);
        }
        else
        {
            nextButton.SetActive(true);
        }
        if (currentCanvasIndex == 0)
        {
            previousButton.SetActive(false);
        }
        else
        {
            previousButton.SetActive(true);
        }


        // The orders are saved before being overwritten so that ReturnOriginal can restore them.
        panelOriginalOrder = panelList[currentCanvasIndex].GetComponent<Canvas>().sortingOrder;
        canvasOriginalOrder = canvasList[currentCanvasIndex].GetComponent<Canvas>().sortingOrder;

        canvasList[currentCanvasIndex].GetComponent<Canvas>().sortingOrder = 100;
        panelList[currentCanvasIndex].GetComponent<Canvas>().sortingOrder = 110;
    }

    public void ReturnOriginal()
    {
        panelList[currentCanvasIndex].GetComponent<Canvas>().sortingOrder = panelOriginalOrder;
        canvasList[currentCanvasIndex].GetComponent<Canvas>().sortingOrder = canvasOriginalOrder;
    }

    public void SelectPreviousCanvas()
    {
        currentCanvasIndex--;
        chaperTitle.text = (currentCanvasIndex + 1).ToString();
        if (currentCanvasIndex == 0)
        {
            previousButton.SetActive(false);
        }
        else
        {
            previousButton.SetActive(true);
        }
        if (currentCanvasIndex < canvasList.Count - 1)
        {
            nextButton.SetActive(true);
        }
        else
        {
            nextButton.SetActive(false);

        }

        panelOriginalOrder = panelList[currentCanvasIndex].GetComponent<Canvas>().sortingOrder;
        canvasOriginalOrder = canvasList[currentCanvasIndex].GetComponent<Canvas>().sortingOrder;

        canvasList[currentCanvasIndex].GetComponent<Canvas>().sortingOrder = 100;
        panelList[currentCanvasIndex].GetComponent<Canvas>().sortingOrder = 110;
    }

}

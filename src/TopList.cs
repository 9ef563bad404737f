/*
 * Builds a draggable, scrollable high-score list. Awake reads up to ten saved scores and names
 * from PlayerPrefs and works out the scroll limits. Start passes those limits to a ShadowManager
 * on the same object and creates one row per score. Update then moves the list vertically while
 * the mouse drags, keeping it between the limits and reporting each position to the ShadowManager.
 */
using UnityEngine;

public class TopList : MonoBehaviour
{
    public Sprite[] listOfNumbers;
    public GameObject prefab;
    private const float SIZE_RECORD = 3.5f;
    private const float SIZE_OFFSET = -1.9f;
    private const int COUNT_IN = 3;

    private ShadowManager shadowManager;
    
    private int[] statisticList;
    private string[] namesList;

    private int count;

    void Awake()
    {
        int score = PlayerPrefs.GetInt("Top1");
        statisticList = new int[10];
        namesList = new string[10];
        // Stops at the first zero score or after ten, so a gap ends the list; keys are one-based
        // ("Top1", "TopN1").
        while (count < 10 && score != 0)
        {
            statisticList[count] = score;
            count++;
            namesList[count - 1] = PlayerPrefs.GetString("TopN" + (count));
            score = PlayerPrefs.GetInt("Top" + (count + 1));
        }
        yBot = 4.4f;
        // For ten scores: (10 - 3) * 3.5 - 1.9 + 4.4 = 27; for three: 2.5, which is below yBot.
        yTop = (count - COUNT_IN) * SIZE_RECORD + SIZE_OFFSET + yBot;
    }

    void Start()
    {
        shadowManager = this.GetComponent<ShadowManager>();
        // yTop and yBot must already be set by Awake, which Unity runs before Start.
        shadowManager.bottomOffSet = yTop;
        shadowManager.topOffSet = yBot;
        shadowManager.Change(yBot);
        for (int i = 0; i < count; ++i)
        {
            GameObject record = Instantiate(prefab) as GameObject;
            record.transform.parent = this.transform;
            record.transform.localPosition = new Vector3(0, -SIZE_RECORD * i, 0);
            // listOfNumbers needs at least as many sprites as loaded scores.
            record.transform.FindChild("number").GetComponent<SpriteRenderer>().sprite = listOfNumbers[i];
            record.transform.FindChild("score").GetComponent<TextMesh>().text = statisticList[i].ToString();
            record.transform.FindChild("name").GetComponent<TextMesh>().text = namesList[i];
        }
    }

    private const float lx = -6.356176f;
    private const float ly = -6.335218f;
    private const float rx = 6.402372f;
    private const float ry = 6.402372f;
    private bool dragging = false;
    private float curY;
    private float curPos;
    private float yTop;
    private float yBot;
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {          
            Vector3 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A drag starts only when the press falls inside this world-space rectangle.
            if (mp.x > lx && mp.x < rx && mp.y > ly && mp.y < ry)
            {
                dragging = true;
                curY = mp.y;
                curPos = transform.position.y;
            }
        }
        if (dragging)
        {
            float move = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - curY;
            move += curPos;
            
            // yBot is applied last, so when yTop is below it (fewer than four scores) the list
            // stays at 4.4.
            if (move > yTop)
            {
                move = yTop;
            }
            if (move < yBot)
            {
                move = yBot;
            }
            transform.position = new Vector3(0, move, transform.position.z);
            shadowManager.Change(move);
        }
        if (Input.GetMouseButtonUp(0))
        {
            dragging = false;
        }
    }

}
